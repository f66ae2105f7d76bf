/*
 * Queued pickup notice: which item was gained and how many.
 */
namespace Ocean
{
    public class Msg 
    {

        public Msg(int _count, ItemType item)
        {
            count = _count;
            itemType = item;
        }
        public int count;
        public ItemType itemType;
    }
}

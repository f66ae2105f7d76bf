namespace Ocean
{
    /// <summary>
    /// One queued pickup message: the item and its count.
    /// </summary>
    public class Msg 
    {

        public Msg(int c, ItemType item)
        {
            count = c;
            itemT = item;
        }
        public int count;
        public ItemType itemT;
    }
}

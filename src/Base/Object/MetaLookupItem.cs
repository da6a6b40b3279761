namespace Briteza.Base.Object
{
    /// <summary>
    /// One entry of a lookup table: the enum index and its value.
    /// </summary>
    public class MetaLookupItem
    {
        public int index;
        public string value;
    }
}

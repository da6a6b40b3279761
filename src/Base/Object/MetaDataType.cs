namespace Briteza.Base.Object
{
    /// <summary>
    /// A property's data type; for a list ("11") refClassType names its lookup.
    /// </summary>
    public class MetaDataType
    {
        public string type;
        public string refClassType;
    }
}

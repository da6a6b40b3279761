namespace Briteza.Base.Object
{
    /// <summary>
    /// A property definition of a meta class.
    /// </summary>
    public class MetaProperty
    {
        public string internalName;
        public MetaDataType dataType;
    }
}

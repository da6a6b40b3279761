namespace Briteza.Base.Object
{
    /// <summary>
    /// 查询条件连接方式
    /// </summary>
    public enum emCONDITIONOP
    {
        AND
    }

    /// <summary>
    /// One query condition: the property must equal the value.
    /// </summary>
    public class BritezaFilterItem
    {
        public emCONDITIONOP op;
        public string propName;
        public string propValue;
    }
}

using System.Collections.Generic;

namespace Briteza.Base.Object
{
    /// <summary>
    /// A class definition from the meta model: its properties.
    /// </summary>
    public class MetaClass
    {
        public IList<MetaProperty> properties = new List<MetaProperty>();
    }
}

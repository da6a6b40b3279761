using System.Collections.Generic;

namespace Briteza.Base.Object
{
    /// <summary>
    /// A lookup table of a list-typed property.
    /// </summary>
    public class MetaLookup
    {
        public IList<MetaLookupItem> items = new List<MetaLookupItem>();
    }
}

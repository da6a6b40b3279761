/*
 * Loads the data file named by the first argument into ServerStore, fetches the object whose id is
 * the third argument from the class named by the second, and runs the locate action on it. The
 * bound handler prints one line per located node. An ITMException is printed with its level and
 * gives exit code 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Briteza.Base.Global;
using Briteza.Base.Object;
using Briteza.Base.WebServiceMgr;
using Briteza.Pdm.DataHandler;

namespace Briteza.Pdm.DataHandler.Example
{
    /// <summary>
    /// Does the client program's part for the locate action: usage Example DATAFILE TYPE ID.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            ServerStore.Load(args[0]);

            BritezaFilterItem itmTmp = new BritezaFilterItem();
            itmTmp.op = emCONDITIONOP.AND;
            itmTmp.propName = "id";
            itmTmp.propValue = args[2];
            BritezaObject jobj = new WebQueryMgr().QueryObject<BritezaObject>(args[1], new List<BritezaFilterItem> { itmTmp }).FirstOrDefault();

            PdmExternExe_DoLocation exeLocation = new PdmExternExe_DoLocation();
            // Bind the handler before DoExternExe: the tests expect a GLOBAL_RESULT_EXIT error
            // when no handler is attached.
            exeLocation.Briteza_EventExternExe += (object _obj) =>
            {
                foreach (BritezaGraphNode node in (IList<BritezaGraphNode>)_obj)
                {
                    Console.WriteLine("{0} {1} {2}", node.entity.type, node.entity.id, node.entity.GetPropVal("name"));
                }
            };

            try
            {
                exeLocation.DoExternExe(jobj);
                return 0;
            }
            catch (ITMException ex)
            {
                Console.WriteLine("{0}: {1}", ex.errorLevel, ex.Message);
                return 1;
            }
        }
    }
}

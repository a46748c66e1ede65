/*
 * Plain record of one map: folder, name, hidden flag, aiReq and parkReq lists.
 */
using System.Collections.Generic;

namespace startOMSI
{
    class maps
    {
        public string folder;
        public List<string> aiReq;
        public List<string> parkReq;
        public string name;
        public bool hidden;
    }
}

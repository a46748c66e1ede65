/*
 * Plain record of one vehicle: display name, folder, bus file and hidden flag.
 */
namespace startOMSI
{
    class buses
    {
        public string name;
        public string folder;
        public string busFileName;
        public bool hidden;
    }
}

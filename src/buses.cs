namespace startOMSI
{
    class buses
    {
        public string name;
        public string folder;
        public string buseFileName;
        public bool hidden;
    }
}

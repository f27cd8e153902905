namespace BELMETO.Services
{
    /// <summary>
    /// Where a project's octree lies: OctreePath is the folder that holds data\r with the node
    /// files.
    /// </summary>
    public class OctreeFile
    {
        public string OctreePath { get; }

        public OctreeFile(string octreePath)
        {
            OctreePath = octreePath;
        }
    }
}

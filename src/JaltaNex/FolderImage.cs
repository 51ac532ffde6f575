namespace JaltaNex
{
    /// <summary>
    /// The tree's image indexes, as newTree and addNode set them on each node. Design stands for
    /// a node whose contents are skipped when the packing sizes are summed.
    /// </summary>
    public enum FolderImage : int
    {
        Design = 0,
        Folder = 1,
        Image = 2,
        Document = 3,
        Font = 4,
    }
}

namespace CyvaRex.DataViewer
{
    public enum DataViewMode
    {
        SingleFile,
        CompareFiles
    }

    /// <summary>
    /// The embedding program's veto on File > Exit: false closes only the viewer window.
    /// </summary>
    public delegate bool CloseViewerFormDelegate();
}

namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// How the method editor of a module is found.
    /// </summary>
    public interface IEditorManager
    {
        string ProgID { get; }

        string RootXmlElement { get; }

        string ShortName { get; }
    }
}

namespace SearchableControls
{
    /// <summary>
    /// A control that the find dialog can search.
    /// </summary>
    public interface ISearchable
    {
        FindDialog FindDialog { get; }
    }
}

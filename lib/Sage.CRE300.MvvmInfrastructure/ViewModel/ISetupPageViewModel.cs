namespace Sage.CRE300.MvvmInfrastructure.ViewModel
{
    /// <summary>
    /// A setup view model that has a help topic.
    /// </summary>
    public interface ISetupPageViewModel
    {
        string HelpFile { get; }

        string HelpTopic { get; }
    }
}

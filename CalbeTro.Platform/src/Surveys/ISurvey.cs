namespace CalbeTro.Platform.Surveys
{
    /// <summary>
    /// A survey of one application, variant and version.
    /// </summary>
    public interface ISurvey
    {
        string Application { get; set; }

        string Variant { get; set; }

        string AppVersion { get; set; }
    }

    public enum SurveyType
    {
        Application,
        Product
    }
}

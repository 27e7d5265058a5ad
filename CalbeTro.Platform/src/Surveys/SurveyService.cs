using System.Web.Services;
using System.Web.Services.Protocols;

namespace CalbeTro.Platform.Surveys.SurveyProxy
{
    /// <summary>
    /// The client proxy of the survey web service; its address comes from the application settings
    /// unless the caller sets Url.
    /// </summary>
    [WebServiceBinding(Name = "SurveyServiceSoap", Namespace = "http://tempuri.org/")]
    public class SurveyService : SoapHttpClientProtocol
    {
        public SurveyService()
        {
            this.Url = CalbeTro.Platform.Surveys.Properties.Settings.Default.CalbeTro_Platform_Surveys_SurveyProxy_SurveyService;
        }
    }
}

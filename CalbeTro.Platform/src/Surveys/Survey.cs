using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CalbeTro.Platform.Common;
using CalbeTroPlatformInterfaces;

namespace CalbeTro.Platform.Surveys
{
    /// <summary>
    /// Fixed Guid and COM visibility let COM clients bind to this class. Changing the Guid breaks
    /// existing registrations.
    /// </summary>
    [Guid("633C5DD8-67EC-4bb9-B78D-065CC30C6414")]
    [ComVisible(true)]
    public class Survey : ISurvey
    {
        #region Private Members
        /// <summary>
        /// Defaults, in days or app runs, for the prompt schedule used by IsDue; each can be
        /// overridden through its property.
        /// </summary>
        private const int DEFAULT_DEFER_DAYS = 10;
        private const int DAYS_BEFORE_PROMPT = 90;
        private const int RUNS_BEFORE_PROMPT = 30;
        private const int DAYS_BEFORE_FIRST_PROMPT = 30;
        private int _timesCompleted = 0;
        private string _surveyName;
        private string _companyName = "Sage";
        private string _application;
        private string _variant;
        private string _appVersion;
        private SurveyType _surveyType;
        private DateTime _lastRunDate;
        private int _appRunCount;
        private DateTime _appInitDate;
        private bool _enabled = true;
        private bool _deferred = false;
        private DateTime _deferredUntil;
        private int _deferDays = DEFAULT_DEFER_DAYS;
        private int _daysBeforePrompt = DAYS_BEFORE_PROMPT;
        private int _runsBeforePrompt = RUNS_BEFORE_PROMPT;
        private int _daysBeforeFirstPrompt = DAYS_BEFORE_FIRST_PROMPT;
        [NonSerialized]
        private IAttributes _attributes;
        #endregion
        public int TimesCompleted
        {
            get { return _timesCompleted; }
            set { _timesCompleted = value; }
        }
        #region Public Members
        
        public int DeferDays
        {
            get { return _deferDays; }
            set { _deferDays = value; }
        }

        public int DaysBeforePrompt
        {
            get { return _daysBeforePrompt; }
            set { _daysBeforePrompt = value; }
        }

        /// <summary>
        /// Gets or sets the days before first prompt.
        /// </summary>
        /// <value>The days before first prompt.</value>
        public int DaysBeforeFirstPrompt
        {
            get { return _daysBeforeFirstPrompt; }
            set { _daysBeforeFirstPrompt = value; }
        }

        public int RunsBeforePrompt
        {
            get { return _runsBeforePrompt; }
            set { _runsBeforePrompt = value; }
        }

        #endregion

        #region Constructors

        public Survey() { }

        public Survey(string application, string variant, string appVersion, string surveyName, long surveyID, string Url)
        {
            this._surveyName = surveyName;
            this._application = application;
            this._variant = variant;
            this._appVersion = appVersion;
        }

        public Survey(string application, string variant, string appVersion, SurveyType type)
        {
            this._application = application;
            this._variant = variant;
            this._appVersion = appVersion;
            this._surveyType = type;
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Created on first request, so callers always get a collection they can add to.
        /// </summary>
        public IAttributes GetAdditionalDataAttributes()
        {
            if (this._attributes == null)
            {
                this._attributes = new CalbeTro.Platform.Common.Attributes();
            }
            return this._attributes;
        }

        /// <summary>
        /// Returns the dynamic attributes assigned to the object (The UID for this object uniquely identifies this object within the
        /// supplied application name)
        /// </summary>
        public ISBDAttributes2 GetAdditionalData()
        {
            ///Retrive the DALRONO Attributes (needs to be done on the front end because we need to pass the object to
            ///the survey server.
            System.Type t = System.Type.GetTypeFromProgID("CalbeTro.Platform.UI.Attributes");
            // Requires the ProgID to be registered on the machine; Type.GetTypeFromProgID returns
            // null when it is not.
            ISBDAttributes2 attributes = (ISBDAttributes2)Activator.CreateInstance(t);
            ///Only use dynamic properties for the survey if they exist
            if (this._attributes != null && this._attributes.Count > 0)
            {
                object template;
                foreach (KeyValuePair<string, string> attr in this._attributes)
                {
                    // Copied into an object local because Add takes the value by ref.
                    template = attr.Value;
                    attributes.Add(attr.Key, ref template); //only extension to attribute is that we pass object ref
                }
            }
            return attributes;
        }

        public void SetAdditionalData(ISBDAttributes2 data)
        {
            // Replaces any attributes held before. Values that are not strings are stored as null
            // by the "as" cast.
            this._attributes = new CalbeTro.Platform.Common.Attributes();
            foreach (string key in data.Keys)
            {
                this._attributes.Add(key, data[key] as string);
            }
        }

        public string SurveyName
        {
            get { return _surveyName; }
            set { _surveyName = value; }
        }

        public string Application
        {
            get { return _application; }
            set { _application = value; }
        }

        public string Variant
        {
            get { return _variant; }
            set { _variant = value; }
        }

        public string AppVersion
        {
            get { return _appVersion; }
            set { _appVersion = value; }
        }

        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; }
        }

        public SurveyType Type
        {
            get { return _surveyType; }
            set { _surveyType = value; }
        }

        public DateTime LastRunDate
        {
            get { return _lastRunDate; }
            set { _lastRunDate = value; }
        }

        /// <summary>
        /// Adds an app run
        /// </summary>
        public void AddAppRun()
        {
            this._appRunCount++;
            // The run count is saved on every increment, so counts survive the application
            // closing.
            Settings.Current.Save();
        }

        public int AppRunCount
        {
            get { return _appRunCount; }
            set { _appRunCount = value; }
        }

        public DateTime AppInitDate
        {
            get { return _appInitDate; }
            set { _appInitDate = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Call this method to defer the survey (DeferDays)
        /// </summary>
        public void Defer()
        {
            // Keeps the time of day: deferring with DeferDays 10 gives now plus exactly 10 days.
            this.Defer(DateTime.Now.Add(new TimeSpan(this._deferDays, 0, 0, 0)));
        }
        /// <summary>
        /// Call this method to defer the survey until a certain date
        /// Sets DeferredUntilDate.
        /// </summary>
        public void Defer(DateTime until)
        {
            this._deferred = true;
            this._deferredUntil = until;
        }

        public bool IsDeferred
        {
            get { return _deferred; }
            set { _deferred = value; }
        }

        public DateTime DeferredUntilDate
        {
            get { return _deferredUntil; }
            set { _deferredUntil = value; }
        }

        /// <summary>
        /// Determines whether this survey is due to run.
        /// </summary>
        /// <value><c>true</c> if this instance is due; otherwise, <c>false</c>.</value>
        public bool IsDue
        {
            get
            {
                if (!this.Enabled) return false;

                // Measures from whichever is later, the last survey run or the application's first
                // run.
                DateTime lDate = this.LastRunDate > this.AppInitDate ? this.LastRunDate : this.AppInitDate;
                TimeSpan lSpan = DateTime.Now.Subtract(lDate);

                bool isDue = true;

                if (!this.IsDeferred)
                {
                    // No recorded survey run yet: due once this run would exceed RunsBeforePrompt,
                    // or when more than DaysBeforeFirstPrompt days have passed. With the default
                    // 30 runs, AppRunCount 29 gives 30 > 30, not due; 30 gives 31, due.
                    if (this.LastRunDate == DateTime.MinValue)
                        isDue = (this.AppRunCount + 1) > this._runsBeforePrompt || lSpan.TotalDays > _daysBeforeFirstPrompt;
                    else
                        isDue = (lSpan.TotalDays > _daysBeforePrompt);
                }
                else
                {
                    // Deferred surveys ignore run counts and become due once the date they were
                    // deferred until has passed.
                    isDue = DateTime.Now > this.DeferredUntilDate;
                }
                return isDue;
            }
        }

        /// <summary>
        /// Compares this object instance with another ISurvey.
        /// </summary>
        /// <returns>True if they are equal, otherwise False.</returns>
        public bool IsEqualTo(ISurvey survey)
        {
            bool result = false;
            if (survey != null)
            {
                // Application and Variant compare case-insensitively, AppVersion case-sensitively;
                // every other field is ignored. A null survey gives false.
                result = (
                            (string.Compare(Application, survey.Application, true) == 0) &&
                            (string.Compare(Variant, survey.Variant, true) == 0) &&
                            (string.Compare(AppVersion, survey.AppVersion) == 0)
                         );
            }
            return result;
        }
        #endregion
    }
}

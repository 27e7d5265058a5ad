// Stand-in for the maker's SData library (Sage.SData.Service.Config): a small working configuration
// of the local SData service, kept in an XML file (SDATA_CONFIG names it, else SDataService.xml in
// the application data folder), and its two settings pages.
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Sage.SData.Service.Config
{
    public class SDataServiceConfig
    {
        private static SDataServiceConfig _oInstance;

        public string Host = "localhost";
        public int Port = 5493;
        public bool ControlEnabled = true;

        public static SDataServiceConfig Instance
        {
            get
            {
                if (_oInstance == null)
                {
                    _oInstance = new SDataServiceConfig();
                    _oInstance.Load();
                }
                return _oInstance;
            }
        }

        public static string FilePath
        {
            get
            {
                string strPath = Environment.GetEnvironmentVariable("SDATA_CONFIG");
                return string.IsNullOrEmpty(strPath) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SDataService.xml") : strPath;
            }
        }

        public void Load()
        {
            if (!File.Exists(FilePath))
                return;
            using (FileStream oStream = File.OpenRead(FilePath))
            {
                SDataServiceConfig oSaved = (SDataServiceConfig)new XmlSerializer(typeof(SDataServiceConfig)).Deserialize(oStream);
                Host = oSaved.Host;
                Port = oSaved.Port;
                ControlEnabled = oSaved.ControlEnabled;
            }
        }

        public void Save()
        {
            using (FileStream oStream = File.Create(FilePath))
                new XmlSerializer(typeof(SDataServiceConfig)).Serialize(oStream, this);
        }
    }

    /// <summary>
    /// The SData service's address page.
    /// </summary>
    public class SDataConfigDlg : Form
    {
        private readonly SDataServiceConfig _oConfig;
        private readonly TextBox _oHost = new TextBox { Left = 120, Top = 12, Width = 200 };
        private readonly NumericUpDown _oPort = new NumericUpDown { Left = 120, Top = 40, Width = 80, Maximum = 65535 };

        public SDataConfigDlg(SDataServiceConfig oConfig)
        {
            _oConfig = oConfig;
            Text = "SData";
            Controls.Add(new Label { Text = "Server:", Left = 12, Top = 15, Width = 100 });
            Controls.Add(new Label { Text = "Port:", Left = 12, Top = 43, Width = 100 });
            Controls.Add(_oHost);
            Controls.Add(_oPort);
            _oHost.Text = oConfig.Host;
            _oPort.Value = oConfig.Port;
        }

        public void OK()
        {
            _oConfig.Host = _oHost.Text;
            _oConfig.Port = (int)_oPort.Value;
            _oConfig.Save();
        }
    }

    /// <summary>
    /// The page that lets other programs control the SData service.
    /// </summary>
    public class SDataControlConfigDlg : Form
    {
        private readonly SDataServiceConfig _oConfig;
        private readonly CheckBox _oEnabled = new CheckBox { Left = 12, Top = 12, Width = 300, Text = "Allow programs to control the SData service" };

        public SDataControlConfigDlg(SDataServiceConfig oConfig)
        {
            _oConfig = oConfig;
            Text = "SData Control";
            Controls.Add(_oEnabled);
            _oEnabled.Checked = oConfig.ControlEnabled;
        }

        public void OK()
        {
            _oConfig.ControlEnabled = _oEnabled.Checked;
            _oConfig.Save();
        }
    }
}

namespace CalbeTro.Platform.DotNet
{
	using System;

	/// <summary>
	/// Summary description for ServiceIdentifiers.
	/// </summary>
	public struct ServiceIdentifiers
	{	
		/// <summary>
		/// Identifies the user interface service
		/// </summary>
		public static readonly System.Guid UserInterfaceService = new System.Guid("{22034B92-F2EC-4847-B974-9105CDE6474E}");

		/// <summary>
		/// Identifies the application user interface service
		/// </summary>
		public static readonly System.Guid ApplicationUserInterfaceService = new System.Guid("{B9905EF6-F3E3-453E-A48D-37E2964EDE17}");

		/// <summary>
		/// Identifies the menu service
		/// </summary>
		public static readonly System.Guid MenuService = new System.Guid("{26342326-2F6A-4650-BDB2-393E651DB1DA}");

		/// <summary>
		/// Identifies the pane service
		/// </summary>
		public static readonly System.Guid PaneService = new System.Guid("{3D9F03E4-ACDA-45A2-A32F-60F9FF1D9D62}");

		/// <summary>
		/// Identifies the image service
		/// </summary>
		public static readonly System.Guid ImageService = new System.Guid("{9FA091D0-754C-4155-8163-EEFBF5C4AA68}");

		/// <summary>
		/// Identifies the window manager service
		/// </summary>
		public static readonly System.Guid WindowManagerService = new System.Guid("{C0EE2E99-3AEB-49E0-993C-61C62EDA3FDB}");

		/// <summary>
		/// Identifies the shortcut bar service
		/// </summary>
		public static readonly System.Guid ShortcutBarService = new System.Guid("{B0DDDAB9-8D11-4145-B48B-392E7AFD8FD8}");

		/// <summary>
		/// Identifies the status bar service
		/// </summary>
		public static readonly System.Guid StatusBarService = new System.Guid("{E086C1C7-4F6A-49CB-9EA2-E45631B31E8B}");

		/// <summary>
		/// Identifies the progress bar service
		/// </summary>
		public static readonly System.Guid ProgressBarService = new System.Guid("{48142DF0-9297-44D7-A433-9F099D376132}");

		/// <summary>
		/// Identifies the about box service
		/// </summary>
		public static readonly System.Guid AboutBoxService = new System.Guid("{21785AF6-5BAD-4755-A38E-012219C4A090}");

		/// <summary>
		/// Identifies the caption bar service
		/// </summary>
		public static readonly System.Guid CaptionBarService = new System.Guid("{64448DB8-B9CA-47C4-A41C-0C27CB0B0852}");

		/// <summary>
		/// Identifies the favourites service
		/// </summary>
		public static readonly System.Guid FavouritesService = new System.Guid("{03219BBC-792B-45F1-8103-22F30E48CF02}");

		/// <summary>
		/// Identifies the tool bar service
		/// </summary>
		public static readonly System.Guid ToolBarService = new System.Guid("{DC1015BF-3B76-4D55-AD9E-A21C3B4F6CF9}");

		/// <summary>
		/// Identifies the news feed service
		/// </summary>
		public static readonly System.Guid NewsFeedService = new System.Guid("{876CEA5F-FBA8-45E4-85D6-50A866EB7ECB}");

		/// <summary>
		/// Identifies the software update service
		/// </summary>
		public static readonly System.Guid SoftwareUpdateService = new System.Guid("{0156FF1A-7F25-42C1-B272-FF728DA729B9}");

		/// <summary>
		/// Identifies the survey service
		/// </summary>
		public static readonly System.Guid SurveyService = new System.Guid("{089AED73-EF68-455C-86D6-DC99BC1261D1}");

		/// <summary>
		/// Identifies the cover service
		/// </summary>
		public static readonly System.Guid SageCoverService = new System.Guid("{16B3A6AA-DF65-4223-81BB-93C91A3A1F90}");

		/// <summary>
		/// Identifies the shared data service
		/// </summary>
		public static readonly System.Guid SharedDataService = new System.Guid("{55E42984-7DCB-4987-A2F7-35F7B5876F52}");

		/// <summary>
		/// Identifies the applications service
		/// </summary>
		public static readonly System.Guid ApplicationsService = new System.Guid("{6FDE7D0E-3AE5-444E-9636-49B203BE8777}");

		/// <summary>
		/// Identifies the web link service
		/// </summary>
		public static readonly System.Guid WebLinkService = new System.Guid("{FB91BBC2-4072-4DEF-9CF6-C6CB741812BF}");
	};
}

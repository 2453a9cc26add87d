/*
 * Creates one shared instance the first time Instance is read, and its constructor starts the
 * native core and the analysis manager. The core is given the application name, the assembly
 * version, the roaming application data folder, the temp path and the assembly's GUID. Other
 * helpers read Instance only to make sure this setup has run before any analyzer is used.
 */
using IXVEVO.Interop;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace HostPreview.Rendering.Helper
{
    public class DJRipConfigHelper
    {
		// Singleton.
		static DJRipConfigHelper m_instance;

		DJRipConfigHelper()
		{
			// Settings folder in %USERPROFILE%\AppData\Roaming.
			var dataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            var tempPath = Path.GetTempPath();

			// The assembly must carry a GuidAttribute, because element 0 of the attribute array is
			// read without a check.
			string guid = ((GuidAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(GuidAttribute), true)[0]).Value;
            int percent = 1;

			var domain = AppDomain.CurrentDomain.SetupInformation;
			DesignJetCoreManager.Init(domain.ApplicationName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), ".", dataPath, tempPath, null, null, guid, percent);
            AnalysisManager.InitAnalysisManager();
        }

		public static DJRipConfigHelper Instance
		{
			get
			{
                m_instance = m_instance ?? new DJRipConfigHelper();
				return m_instance;
			}
		}
	}
}

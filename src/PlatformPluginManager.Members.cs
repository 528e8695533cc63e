using System;
using System.Collections.Generic;
using UnityEngine;

	public abstract partial class PlatformPluginManager {

		/// <summary>
		/// Set for the lite build of a game, whose ids end in "_lite".
		/// </summary>
		public static bool IsLiteVersion = false;

		/// <summary>
		/// The ads bundle of the game, the key under which its ad ids are looked up.
		/// </summary>
		public static string AdsBundle;

		public Dictionary< string , string > RemoteParameters {
			get { return remoteParameters; }
		}

		public Dictionary< string , string > LocalParameters {
			get { return localParameters; }
		}

		/// <summary>
		/// Ready once both IsInitialized and IsXMLReaded have been reported.
		/// </summary>
		public bool IsPluginManagerReady {
			get { return isInitialized && isXMLReaded; }
		}

		public bool ShowInteractiveAd(){
			return false;
		}

		public bool IsInappLock(string key){
			return false;
		}

		public bool ShowValvitixPrompt(bool now){
			return false;
		}

		public bool IsInReview(){
			return false;
		}

		/// <summary>
		/// Time stamp that prefixes the log lines.
		/// </summary>
		protected string getTime(){
			return DateTime.Now.ToString("HH:mm:ss.fff");
		}

		void OnApplicationFocus(bool focus){

		}

		/// <summary>
		/// An ad or native window sent the app to the background, so the next resume is not a real
		/// back from background.
		/// </summary>
		protected void OnFalseBackFromBackground(){

		}

		protected void Log(string message){
			Logger.Log(message);
		}
	}

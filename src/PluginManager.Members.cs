using System.Collections.Generic;
using UnityEngine;

	public partial class PluginManager {

		/// <summary>
		/// The shared instance behind the static API; null until StartPluginManager has run.
		/// </summary>
		public static PluginManager sharedManager {
			get { return instance; }
		}

		/// <summary>
		/// Reads a config XML into a flat key to value map; null when it cannot be read.
		/// </summary>
		public static Dictionary<string, string> readXml(string fileName){
			return null;
		}
	}

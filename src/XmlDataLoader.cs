using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Level score lists keyed by the id LevelListManager builds from vehicle, mode and difficulty,
/// read from Resources/LevelData.xml (a SerializableDictionary of id to LevelScoreData list).
/// </summary>
public class XmlDataLoader
{
	private static XmlDataLoader instance;

	private Dictionary<string, List<LevelScoreData>> levelData;

	public static XmlDataLoader Instance
	{
		get
		{
			if ( instance == null ) instance = new XmlDataLoader();
			return instance;
		}
	}

	private XmlDataLoader()
	{
		TextAsset data = ( TextAsset )Resources.Load( "LevelData" );
		XmlSerializer serializer = new XmlSerializer( typeof( SerializableDictionary<string, List<LevelScoreData>> ) );
		levelData = ( Dictionary<string, List<LevelScoreData>> )serializer.Deserialize( new StringReader( data.text ) );
	}

	/// <summary>
	/// The score list of one id, or null when there is none.
	/// </summary>
	public List<LevelScoreData> GetLevelData( string id )
	{
		List<LevelScoreData> data;
		return levelData.TryGetValue( id, out data ) ? data : null;
	}
}

/*
 * Stores typed values in Unity PlayerPrefs under one of three player profiles or a shared "Common"
 * area, putting the profile name in front of every PlayerPrefs key. For each profile it also keeps
 * an index of "key.type.N" entries. The index lives in memory in allTypedKeyes and is written to
 * the profile's "_AllKeys" string by Save or by a key delete. Dump walks that index to export a
 * profile as "key.type.N=value=V" entries joined by "-key-", and Set (after Validate) or Merge
 * parse such text back through SetValue. The current profile name is itself stored in "Common",
 * and while Lock is true, writes are also buffered and merged in when it is cleared.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlayerPrefsWrapper 
{
	
	/// <summary>
	/// Joins index entries and dumped entries. AddKey refuses keys that contain any of the three
	/// separators, since those keys would break the splits below.
	/// </summary>
	internal static string typedKeysSeperator = "-key-";
	/// <summary>
	/// Separates a key from its DataType number inside an index entry, e.g. "score.type.2".
	/// </summary>
	internal static string keyTypeSeperator = ".type.";	
	/// <summary>
	/// Separates a typed key from its value in dumped text, e.g. "score.type.2=value=5".
	/// </summary>
	internal static string keyValueSeperator = "=value=";	
	
	/// <summary>
	/// Null until Dump or Validate runs. Each of them resets it to empty and sets a message when it
	/// rejects data.
	/// </summary>
	static string lastError=null;
	public static string LastError
	{
		get{
			return lastError;
		}
	}
	
	
	
	
	/// <summary>
	/// The numeric values (Unknow 0, StringType 1, IntType 2, FloatType 3, TextureType 4) are what
	/// index entries and dumped text carry, so reordering the members changes how saved data is
	/// read back.
	/// </summary>
	public enum DataType
	{
		Unknow,
		StringType ,
		IntType,
		FloatType,		
		TextureType
		
	} 

	/// <summary>
	/// Per-profile cache of index entries, where a null list means not loaded yet; callers fill it
	/// from "_AllKeys" on first use. Only these four names exist as keys, so any other profile name
	/// makes the indexer throw KeyNotFoundException.
	/// </summary>
	public static Dictionary<string,List<string>> allTypedKeyes = new Dictionary<string,List<string>>() {
			{"Profile1" , null},
			{"Profile2" , null},
			{"Profile3" , null},
			{"Common" , null},
		};
			
	
	
	
	
	//saving and manuplaiton
	static PlayerPrefsWrapper.DataType getType( object key )
    {
		// A null value is logged and then classed as a string.
		if (key == null) {
			Debug.LogError("value of key is null");
			
			return PlayerPrefsWrapper.DataType.StringType;
		}
		
        System.Type t = key.GetType();
       
        if (t == typeof(string))
        {
            return PlayerPrefsWrapper.DataType.StringType;
        }     
		else if (t == typeof(string))
        {
            return PlayerPrefsWrapper.DataType.StringType;
        }
        else if (t == typeof( int))
        {
            return PlayerPrefsWrapper.DataType.IntType ;
        }
        else if (t == typeof(float ))
        {
            return PlayerPrefsWrapper.DataType.FloatType;
        }
		else if (t == typeof(double ))
        {
            // A double is classed as FloatType, the same as float.
            return PlayerPrefsWrapper.DataType.FloatType;
        }
        else
        {
            return PlayerPrefsWrapper.DataType.Unknow ;
        }
    }
	static int  getTypeIndex( object key )
	{
		return (int)getType(key) ;
	}
	


	
	
	/// <summary>
	/// Holds writes made while locked; the Lock setter merges its dump into the current profile and
	/// empties it.
	/// </summary>
	static DataChunk onLockedData = new DataChunk("onLockedData", DataChunk.SaveType.SaveMemory);
	static  bool _locked = false ;
	public static bool Lock
	{
		get{
			return _locked ;
		}
		// Setting true discards anything already buffered. Setting false merges the buffer into
		// whichever profile is current at that moment and then clears it, so a profile switch made
		// while locked sends the buffered writes to the new profile.
		set{
			_locked = value;
			
			
			if (_locked )
			{
				//clean off buffer
				onLockedData.DeleteAll() ;
			}
			else
			{
				//dump on local
				Merge(GetCurrentProfile() , onLockedData.Dump()) ;
				
				//clean off
				onLockedData.DeleteAll() ;
			}
				
		}
	}
	
	
	
	
	// profie wrapper methods
	
	
	
	public static string GetCurrentProfile()
	{
		// The selected profile name is kept in the Common area (PlayerPrefs key
		// "CommonCurrentProfile"); with nothing saved it defaults to "Profile1".
		return  PlayerPrefsWrapper.GetStringFromProfile("Common",  "CurrentProfile" , "Profile1");		
	}
	
	/// <summary>
	/// Maps the three profile names to 0 to 2; any other stored name is logged and gives -1.
	/// </summary>
	public static int GetCurrentProfileIndex()
	{
		string profileString = GetCurrentProfile () ;
		switch(profileString)		
		{
			case "Profile1" :
				return 0 ;
			case "Profile2" :
				return 1 ;
			case "Profile3" :
				return 2 ;
			
		}
		Debug.LogError ("undefined profile name") ;
		return -1 ;		
	}
	
	
	
	
	public  int[] profileSizes = new int[4];
	
	public static int  GetProfileIndex(string profile)
	{
		if(profile == "Profile1")
			return 0 ;
		if(profile == "Profile2")
			return 1;
		if(profile == "Profile3")
			return 2;
		
		
		Debug.LogError("Unknown profile "+ profile) ;
		return -1 ;
	}
	
	/// <summary>
	/// Inverse of GetProfileIndex. An out-of-range index gives an empty string, which AddKey treats
	/// as a reason to skip indexing.
	/// </summary>
	public static string  GetProfile(int index )
	{
		if(index == 0)
			return "Profile1" ;
		if(index == 1)
			return "Profile2" ;
		if(index == 2)
			return "Profile3" ;
		
		
		Debug.LogError("wrong profile index ") ;
		return string.Empty ;
	}
	
	
	/// <summary>
	/// The name is stored as given, without checking that it is one of the three profiles.
	/// </summary>
	public static void SelectProfile(string profile)
	{
		SetStringToProfile("Common" , "CurrentProfile" ,profile  ) ;
	}
	
	
	
	
	
	// current profile info management 
	public static void SetInt(string key , int value)
	{
		//writing fault tolrance 
		if ( _locked )
		{
			// While locked, the value is also buffered in onLockedData, and the write below still
			// goes to the current profile.
			onLockedData.SetInt(key,value) ;
			
		}
		
		
		
		string profile = GetCurrentProfile() ;
		// PlayerPrefs keys are the profile name followed directly by the key, e.g. "Profile1" +
		// "score" gives "Profile1score".
		PlayerPrefs.SetInt(profile + key , value);
		
		// Registers the key in the in-memory index only; it reaches "_AllKeys" on the next Save or
		// key delete.
		AddKey(key , PlayerPrefsWrapper.DataType.IntType  , profile) ;
	}
	public static void SetDefaultInt(string key , int value)
	{
		
	}
	/// <summary>
	/// Writes to a named profile directly, without going through the lock buffer.
	/// </summary>
	public static void SetIntToProfile(string profile,string key , int value)
	{
		PlayerPrefs.SetInt(profile + key , value);
		
		AddKey(key , PlayerPrefsWrapper.DataType.IntType , profile ) ;		
		
	}
	/// <summary>
	/// Without a default, a missing key reads as the PlayerPrefs default of 0.
	/// </summary>
	public static int GetInt( string key )
    {
        string profile = GetCurrentProfile() ;		
		return PlayerPrefs.GetInt(profile + key) ;
    }
	public static  int GetIntFromProfile(string profile , string key) 
	{
		return  PlayerPrefs.GetInt(profile + key) ;
    }
    public static int GetInt( string key, int defaultValue  )
    {
		 string profile = GetCurrentProfile() ;		
		return  PlayerPrefs.GetInt(profile+ key,defaultValue) ;
    }  
	
	public static  int GetIntFromProfile(string profile , string key, int defaultValue) 
	{
		return PlayerPrefs.GetInt(profile + key , defaultValue ) ;
    }
	
	public static void SetFloat ( string key , float value)
	{
		if ( _locked )
		{
			Debug.LogWarning("you tring to write on locked state ... please do unlock ");
			onLockedData.SetFloat(key,value) ;
			
		}
		
		
		
		
		string profile = GetCurrentProfile() ;
		PlayerPrefs.SetFloat( profile + key , value);	
		
		AddKey(key , PlayerPrefsWrapper.DataType.FloatType , profile ) ;
	}
	public static void SetFloatToProfile(string profile , string key , float value)
	{
		PlayerPrefs.SetFloat( profile + key , value);
		
		AddKey(key , PlayerPrefsWrapper.DataType.FloatType ,profile) ;
		
	}
	public static float GetFloat( string key )
    {
		string profile = GetCurrentProfile() ;
		return  PlayerPrefs.GetFloat(profile + key) ;
    }
	public static  float GetFloatFromProfile(string profile , string key) 
	{
		return  PlayerPrefs.GetFloat(profile + key) ;
    }
	
	public static  float GetFloat( string key, float defaultValue  )
    {
		string profile = GetCurrentProfile() ;
		return  PlayerPrefs.GetFloat(profile + key,defaultValue) ;
    }
    
	
	
	public static  float GetFloatFromProfile(string profile , string key, float defaultValue) 
	{
		return PlayerPrefs.GetFloat(  profile + key, defaultValue) ;
    }
	
	public static void SetString( string key , string value)
	{
		if ( _locked )
		{
			onLockedData.SetString(key,value) ;
			
		}
		
		
		string profile = GetCurrentProfile() ;
		PlayerPrefs.SetString(profile+ key , value);
		
		AddKey(key , PlayerPrefsWrapper.DataType.StringType , profile) ;
		
	}
	public static void SetStringToProfile(string profile , string key , string value)
	{
		PlayerPrefs.SetString(profile+ key , value);
		
		AddKey(key , PlayerPrefsWrapper.DataType.StringType,profile ) ;
		
	}
	public static string GetString( string key )
    {
		string profile = GetCurrentProfile() ;
		return PlayerPrefs.GetString(profile + key) ;
    }
	public static  string GetStringFromProfile(string profile , string key) 
	{
		return PlayerPrefs.GetString(profile + key) ;
    }
	
	public static  string GetString( string key, string defaultValue  )
    {
		string profile = GetCurrentProfile() ;
		return PlayerPrefs.GetString(profile + key, defaultValue) ;
    }  
	
	
	public static  string GetStringFromProfile(string profile , string key, string defaultValue) 
	{
		return PlayerPrefs.GetString(profile + key, defaultValue) ;
    }
	
	
	
	
	public static void  SetIcon(string key ,  Texture2D image)
	{
		if ( _locked )
		{
			Debug.LogWarning("you tring to write on locked state ... please do unlock ");
			onLockedData.SetIcon(key, image) ;
			
		}
		
		
		string profile = GetCurrentProfile() ;
		// The texture is stored as the string from utiles.getStringData under TextureType;
		// SetValue also adds the index entry.
		string imageData = utiles.getStringData(image) ;
		SetValue(profile ,  key ,  PlayerPrefsWrapper.DataType.TextureType ,  imageData) ;
		
		
	}
	public static void  SetIconToProfile(string profile ,string key ,  Texture2D image)
	{
		string imageData = utiles.getStringData(image) ;
		SetValue(profile ,  key ,  PlayerPrefsWrapper.DataType.TextureType ,  imageData) ;
		
		AddKey(key , PlayerPrefsWrapper.DataType.TextureType , profile) ;
		
	}
	 
	public static Texture2D  GetIcon(string key  )
	{
		string profile = GetCurrentProfile() ;
		// Starts as a 1x1 texture that is handed to utiles.setFromStringData along with the stored
		// text. The overload that takes a default treats a result still at 1x1 as missing.
		Texture2D result = new Texture2D(1,1) ;
		// Reads the string stored under key in the current profile.
		string encoded = GetString(key ) ;
		
		utiles.setFromStringData(result ,encoded) ;
		
		
		return result ;
	}
	
	public static Texture2D  GetIcon(string key , Texture2D defaultValue )
	{
		Texture2D result = GetIcon(key) ;
		// Any 1x1 result returns the default, including a stored icon that really is 1x1.
		if (result.width == 1 && result.height == 1 )
			return defaultValue ;
		
		return result ;
	}
	
	
	
	
	/// <summary>
	/// Checks PlayerPrefs directly, not the index.
	/// </summary>
	public static bool HasKey(string key )
    {
		string profile = GetCurrentProfile() ;
		return PlayerPrefs.HasKey(profile + key ) ;
	}
	public static bool HasKeyInProfile(string profile , string key ) 
	{
		return PlayerPrefs.HasKey(profile+ key ) ;
    }
	

	public static void  DeleteKey(string  key )
	{
		string profile = GetCurrentProfile() ;
	    deleteKey(key , profile ) ;
	}
	public static void DeleteKeyFromProfile(string profile,string key ) 
	{
	    deleteKey(key , profile ) ;
    }
	/// <summary>
	/// Loads the index first, so keys saved in earlier sessions are removed too. It then deletes
	/// each listed PlayerPrefs key, empties "_AllKeys", sets the cache back to unloaded and flushes
	/// to disk.
	/// </summary>
	public static void DeleteAll(string profile)
	{
		
		if (allTypedKeyes[profile] == null )
		{
			fillAllKeysFromPref(profile) ;
		}
		
		
		
		
		foreach(string fullKey in allTypedKeyes[profile] )
		{
			// Only the part before ".type." is the key name.
			string [] keyType =fullKey.Split( new string[]{keyTypeSeperator} , System.StringSplitOptions.None) ;
			string key = keyType[0] ;
			PlayerPrefs.DeleteKey( profile+key) ;
		}	
		
		PlayerPrefs.SetString(profile + "_AllKeys","") ;
		
		allTypedKeyes[profile] = null ;
		
		
		
		PlayerPrefs.Save( ) ;
	}
	/// <summary>
	/// Clears the whole PlayerPrefs store, including entries not written through this class, and
	/// marks every profile index unloaded; it does not call PlayerPrefs.Save.
	/// </summary>
	public static void  DeleteAll( )
	{
		string profile =PlayerPrefsWrapper.GetCurrentProfile();
		
		allTypedKeyes["Profile1"] = null ;
		allTypedKeyes["Profile2"] = null ;
		allTypedKeyes["Profile3"] = null ;
		allTypedKeyes["Common"] = null ;		
		
		PlayerPrefs.DeleteAll()	 ;
	}
	/// <summary>
	/// Writes each loaded index to its "_AllKeys" string, then flushes PlayerPrefs to disk.
	/// Profiles whose cache is still null keep what is already stored.
	/// </summary>
	public static void Save()
	{
		
		foreach(var pair in allTypedKeyes)
		{
			fillPrefFromAllKeys(pair.Key) ;
		}
		
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Adds "key.type.N" to the profile's cached index unless the key is already listed. The type
	/// from the first registration is kept, so writing the same key later with another type leaves
	/// the old type in the index.
	/// </summary>
	public static void AddKey(string key,PlayerPrefsWrapper.DataType type ,  string profile )
	{
		// An empty profile name, as GetProfile returns for a bad index, is skipped without
		// logging.
		if(profile == string.Empty)
			return;
		
		if(key == string.Empty)
		{
			Debug.LogError("you trying to add empty key") ;
			return ;
		}
		
		
		// A separator inside a key would split one entry into several when the index or a dump is
		// parsed.
		if ( key.IndexOf(typedKeysSeperator) != -1)
		{
			Debug.LogError("key "+ key+ " is invalid it contains " + typedKeysSeperator) ;
			return ;
			
		}
		
		if ( key.IndexOf(keyTypeSeperator) != -1)
		{
			Debug.LogError("key "+ key+ " is invalid it contains " + keyTypeSeperator) ;
			return ;
			
		}
		
		if (key.IndexOf(keyValueSeperator) != -1)
		{
			Debug.LogError("key "+ key+ " is invalid it contains " + keyValueSeperator) ;
			return ;			
			
		}
		
		
		// Loading before adding keeps the entries from earlier sessions. Without it, the next Save
		// would overwrite "_AllKeys" with only this session's keys.
		if (allTypedKeyes[profile] == null )
		{
			fillAllKeysFromPref(profile) ;
		}
		
		
		bool found = false ;
		// Linear scan that compares the key part of each entry.
		foreach(string fullKey in allTypedKeyes[profile] )
		{
			string [] keyType =fullKey.Split( new string[]{keyTypeSeperator} , System.StringSplitOptions.None) ;
			string  incommingKey = keyType[0] ;
			if (incommingKey == key)
			{
				found=true ;
				break;
			}
		}
		if(!found)
		{
			// Example: key "score" with IntType in Profile1 adds "score.type.2".
			allTypedKeyes[profile].Add(key + keyTypeSeperator + (int)type) ;
		}
			
		
		
		
		
	}	
	/// <summary>
	/// Removes the stored value, drops the first index entry with that key and rewrites "_AllKeys"
	/// at once, without calling PlayerPrefs.Save.
	/// </summary>
	static void deleteKey(string key , string profile)
	{
		PlayerPrefs.DeleteKey(profile + key) ;
		
		// As in DeleteAll, an index saved in an earlier session is loaded first.
		if (allTypedKeyes[profile] == null)
			fillAllKeysFromPref(profile) ;
		
        if ( allTypedKeyes[profile] != null)
        {
			for(int i=0 ; i< allTypedKeyes[profile].Count ; i++)            
			{
				string [] keyType =allTypedKeyes[profile][i].Split( new string[]{keyTypeSeperator} , System.StringSplitOptions.None) ;
				string  incommingKey = keyType[0] ;
				if (incommingKey == key)
				{
					allTypedKeyes[profile].RemoveAt( i) ;
					break;
				}
			}
		}
		
		fillPrefFromAllKeys(profile) ;
		
		
	}

	

	/// <summary>
	/// Replaces the cache with the stored "_AllKeys" split on "-key-". An empty or missing string
	/// gives an empty list rather than null.
	/// </summary>
	static void fillAllKeysFromPref(string profile)
	{
		string datas = PlayerPrefs.GetString(profile + "_AllKeys") ;
		
		allTypedKeyes[profile] = new List<string>() ;			
		if (datas == string.Empty)
		{
			return ;
		}
		
		
		
		string [] keys = datas.Split(new string [] {typedKeysSeperator} , System.StringSplitOptions.None) ;
		
		
		
		foreach(string k in keys)
		{										
			allTypedKeyes[profile].Add(k) ;
			
		}
	
	}
	
	/// <summary>
	/// Joins the cached entries with "-key-", e.g. ["a.type.1","b.type.2"] gives
	/// "a.type.1-key-b.type.2". An empty list stores an empty string, and a null cache writes
	/// nothing.
	/// </summary>
	static void fillPrefFromAllKeys(string profile)
	{
		string  datas = string.Empty;
        if (allTypedKeyes[profile] == null)
        {
            return;
        }
		for(int i=0 ; i < allTypedKeyes[profile].Count ; i++)
		{										
			if(i == 0)
			{
				datas = allTypedKeyes[profile][i] ;			
			}
			else 
			{
				datas = datas + typedKeysSeperator + allTypedKeyes[profile][i] ;				
			}
		}
		
		PlayerPrefs.SetString(profile + "_AllKeys" , datas)	 ;
	}
	
	/// <summary>
	/// typeIndex follows DataType: 1 string, 2 int, 3 float, 4 texture (its encoded text). Anything
	/// else is logged and returned as an empty string.
	/// </summary>
	public static object GetValue(string profile, string key, int typeIndex)
	{		
		// Texture values are kept as strings, so both types are read the same way; a missing key
		// returns the PlayerPrefs default for its type.
		if(typeIndex == (int)DataType.StringType || typeIndex == (int)DataType.TextureType)
		{
			return PlayerPrefs.GetString(profile+ key) ;
		}
		else if(typeIndex == (int)DataType.IntType)
		{
			return PlayerPrefs.GetInt(profile + key) ;
		}
		else if(typeIndex == (int)DataType.FloatType)
		{
			return PlayerPrefs.GetFloat(profile + key) ;
		}		
		else
		{
			Debug.LogError("Unknow key type "+ key + " "+ typeIndex) ;
			return string.Empty ;
		}
	}
	
	/// <summary>
	/// val is the text form used in dumped data, and int.Parse or float.Parse throw FormatException
	/// on text that is not a number. For every type, including an unknown one, the key is then
	/// indexed through AddKey.
	/// </summary>
	public static void SetValue(  string profile, string  key  ,  PlayerPrefsWrapper.DataType type , string val)
	{		
		
		
		if(type == DataType.StringType )
		{
			PlayerPrefs.SetString(profile + key , val );
		}
		else if(type == DataType.IntType)
		{
			PlayerPrefs.SetInt(profile + key , int.Parse(val) );
		}
		else if(type == DataType.FloatType)
		{
			PlayerPrefs.SetFloat(profile + key , float.Parse(val) );
		}	
		else if(type == DataType.TextureType)
		{
			PlayerPrefs.SetString(profile + key , val );
		}	
		else
		{
			Debug.LogError("Unknow key type "+ key + " "+ type.ToString()) ;
			
		}
		AddKey(key , type , profile) ;
	}
	
	
	/// <summary>
	/// The index goes through GetProfile, so 0 to 2 select Profile1 to Profile3.
	/// </summary>
	public static string Dump(int profileIndex)
	{
		return Dump(GetProfile(profileIndex ));
	}
	
	public static string Dump( string profile )
	{
		
		// Save runs first so that "_AllKeys" matches the cache. Each index entry then becomes
		// "key.type.N=value=V", with "-key-" between entries, e.g.
		// "score.type.2=value=5-key-title.type.1=value=Hero".
		lastError = string.Empty ;
		
		//save all to pref
		Save();
		string result = string.Empty ;
		
		string data = PlayerPrefs.GetString(profile + "_AllKeys" , string.Empty) ;
		// A profile with nothing indexed returns an empty string, which Validate and Set both
		// reject.
		if (data == string.Empty)
		{
			Debug.LogError("profile "+ profile +"is fresh : no data saved yet") ;
			
			return string.Empty;			
		}
		
		
		string [] keys = data.Split(new string [] {typedKeysSeperator} , System.StringSplitOptions.None) ;

		for(int i=0 ; i< keys.Length ; i++)
		{
			// Empty entries are logged and left out of the result.
			if(keys[i] == string.Empty)
			{
				Debug.LogError("key is empty ") ;			
				
				
			}
			else
			{
			
				string [] keyType =keys[i].Split( new string[]{keyTypeSeperator} , System.StringSplitOptions.None) ;
				// One malformed entry aborts the whole dump, with an empty result and lastError
				// "wrong data".
				if (keyType.Length != 2)
				{
					Debug.LogError("key , type is incorrect "+ keys[i].ToString()) ;
					lastError = "wrong data" ;
					return string.Empty ;
					
				}
				string key = keyType[0] ;
				// int.Parse throws FormatException if the type part is not a number.
				int typeIndex=int.Parse(keyType[1]) ;
				
				
				
				object val = GetValue(profile , key, typeIndex) ;
			
				result = result + keys[i] + keyValueSeperator + val.ToString() ;
				
				if (i < keys.Length-1 )
				{
					result += typedKeysSeperator ;
				}
				
			}
		
			
			
		}
		
		return result ;		
	}
	
	
	
	

	
	/// <summary>
	/// Checks only the structure of each entry and that each type part is a number.
	/// </summary>
	public static bool Validate(string profile , string data)
	{

		
	
		lastError = string.Empty ;
		// Empty text fails at once, with lastError "data is empty".
		if (data == string.Empty)
		{
			lastError = "data is empty";
			Debug.LogError("no data to copy : may be it is fresh create");
			return false ;
		}
		
		
		string [] keys = data.Split( new string[]{typedKeysSeperator} , System.StringSplitOptions.None) ;
		
		if (Manager.Instance != null && !Manager.Instance.Release )
		{
			Debug.Log(" validating datas : " + utiles.toString(keys,  " ")   );
			
		}
		
		for(int i=0 ; i< keys.Length ; i++)
		{			
			
			///check for pair
			
			int index= keys[i].IndexOf(keyValueSeperator); 
			
			// Every entry must contain "=value=", so an empty entry, such as one left by a
			// trailing "-key-", fails here, although Merge skips one at the end. The message names
			// the entry and the next one, if there is one.
			if( index == -1)
			{
				lastError = "pair key is not correct key is " + keys[i];
				
				if ( i < keys.Length -1)
				{
					lastError = lastError + " next key is " + keys[i+1];
				}
				
				Debug.LogError("pair key is not correct key is " + keys[i]+ " data is "+ data);
				
				return false ;
				
			}
			
			
			
			// pair key - value
			string [] keyValue = new string[2] ;
			// Only the first "=value=" splits the entry, so the value may itself contain it.
			// Trace: "score.type.2=value=5" gives index 12, key part "score.type.2" and value "5".
			keyValue[0]= keys[i].Substring(0, index ) ;
			keyValue[1]= keys[i].Substring(index + keyValueSeperator.Length   ) ;		
			if(keyValue.Length != 2)
			{
				lastError = "pair key is not correct : data is "+ data;
				Debug.LogError(lastError);
				return false ;
			}

			// devide key and type
			string [] keyType =keyValue[0].Split( new string[]{keyTypeSeperator} , System.StringSplitOptions.None) ;
			
			// The key part must split into exactly a name and a type, so a key that contains
			// ".type." fails here.
			if (keyType.Length != 2)
			{
				lastError = "incorrect typed key "+ keyType.ToString() ;
				Debug.LogError(lastError);
				return false ;
				
			}
			
			
			
			string key = keyType[0];
			int typeIndex;
			if (!int.TryParse(keyType[1], out typeIndex))
			{
				lastError = "incorrect key type "+ keyValue[0] ;
				Debug.LogError(lastError);
				return false ;
			}
		
		}
		
		
		return true ;
		
	}
	
	
	
	
	public static bool Validate(int profileIndex , string data)
	{
		string profile = GetProfile(profileIndex) ;
		return Validate(profile, data) ;
	}
	
	
	
	public static void Set(int profileIndex , string data)
	{	
		string profile =GetProfile(profileIndex);
		Set(profile,data) ;
	}
	
	public static void Set(string profile  , string data)
	{
		
		
		
		// Empty text is logged and leaves the profile as it is.
		if(data == string.Empty)
		{
			Debug.LogError("no data to copy : may be it is fresh create");
			return ;
		}
		
		// delete profile, once every entry reads right
		if (!Validate(profile, data))
			return ;
		// After this, the profile holds only what the text supplies.
		DeleteAll(profile) ;
		
		
		string [] keys = data.Split( new string[]{typedKeysSeperator} , System.StringSplitOptions.None) ;
		
		if (Manager.Instance != null && !Manager.Instance.Release )
		{
			Debug.Log("------------------replacing local player pref -----------------------" 
			+ utiles.toString(keys,  " ")   );

		}
		// make profile
		for(int i=0 ; i< keys.Length ; i++)
		{			
			
			///check for pair
			int index= keys[i].IndexOf(keyValueSeperator); 
			
			if( index == -1)
			{
				Debug.LogError("pair key is not correct : data is "+ data);
				return ;
			}
			
			
			
			// pair key - value
			string [] keyValue = new string[2] ;
			keyValue[0]= keys[i].Substring(0, index ) ;
			keyValue[1]= keys[i].Substring(index + keyValueSeperator.Length  ) ;
			
			
			if(keyValue.Length != 2)
			{
				Debug.LogError("pair key is not correct : data is "+ data);
				return ;
			}

			// devide key and type
			string [] keyType =keyValue[0].Split( new string[]{keyTypeSeperator} , System.StringSplitOptions.None) ;
			
			if (keyType.Length != 2)
			{
				Debug.LogError("incorrect typed key "+ keyType.ToString()) ;
				return ;
				
			}
			
			
			
			string key = keyType[0];
			// The number is cast to DataType without a range check. SetValue logs a number outside
			// the enum and still indexes the key with it.
			int typeIndex = int.Parse(keyType[1]) ;
		
								
			SetValue(profile , key , (DataType ) typeIndex , keyValue[1]);
		}
		
		// Writes the rebuilt index to "_AllKeys" and flushes.
		Save();
		
	}
	
	/// <summary>
	/// Writes each entry over the named profile without clearing it, so keys that are absent from
	/// the text survive. There is no Validate pass first, so entries before a malformed one stay
	/// written when the method returns early.
	/// </summary>
	public static void Merge(string profile  , string data)
	{
		
		
		
		if(data == string.Empty)
		{
			if (Manager.Instance != null && !Manager.Instance.Release )
			{
				Debug.LogWarning("no data to merge ");
			}
			return ;
		}
		
		
		
		string [] keys = data.Split( new string[]{typedKeysSeperator} , System.StringSplitOptions.None) ;
		
		if (Manager.Instance != null && !Manager.Instance.Release )
		{
			Debug.Log("------------------merging local player pref -----------------------" 
			+ utiles.toString(keys,  " ")   );

		}
		// make profile
		for(int i=0 ; i< keys.Length ; i++)
		{			
			
		
			
			// Only a single empty entry at the very end is skipped; an empty entry anywhere else
			// fails the "=value=" check.
			if (i== keys.Length-1 && keys[i] == string.Empty  )
			{
				break ;
			}
			
			
			///check for pair
			int index= keys[i].IndexOf(keyValueSeperator); 
			
			if( index == -1)
			{
				Debug.LogError("pair key is not correct : data is "+ data);
				return ;
			}
			
			
			
			// pair key - value
			string [] keyValue = new string[2] ;
			keyValue[0]= keys[i].Substring(0, index ) ;
			keyValue[1]= keys[i].Substring(index + keyValueSeperator.Length  ) ;
			
			
			if(keyValue.Length != 2)
			{
				Debug.LogError("pair key is not correct : data is "+ data);
				return ;
			}

			// devide key and type
			string [] keyType =keyValue[0].Split( new string[]{keyTypeSeperator} , System.StringSplitOptions.None) ;
			
			if (keyType.Length != 2)
			{
				Debug.LogError("incorrect typed key "+ keyType.ToString()) ;
				return ;
				
			}
			
			
			
			string key = keyType[0];
			int typeIndex = int.Parse(keyType[1]) ;
		
								
			SetValue(profile , key , (DataType ) typeIndex , keyValue[1]);
		}
		
		Save();
		
	}
}

public class ConfigFile
{
	// Twitter ID and Secret used for access the Twitter App
	public static string TwitterConsumerKeyAndroid = "YOUR_TWITTER_CONSUMER_KEY";
	public static string TwitterConsumerSecretAndroid = "YOUR_TWITTER_CONSUMER_SECRET";
	
	/// <summary>
	/// Kept apart from the Android pair so each platform can use its own app.
	/// </summary>
	public static string TwitterConsumerKeyIOS = "YOUR_TWITTER_CONSUMER_KEY";
	public static string TwitterConsumerSecretIOS = "YOUR_TWITTER_CONSUMER_SECRET";
}

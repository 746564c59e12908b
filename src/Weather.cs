/*
 * Converts between the weather enum and its names.
 */
using UnityEngine;

public static class Weather
{
    public enum _Weather {
        Sunny,
        Rain
    }

    public static string GiveWeatherStringFor(_Weather w) {
        switch (w) {
            case _Weather.Sunny:
            return "Sunny";
            case _Weather.Rain:
            return "Rain";
            default:
            return string.Empty;
        }
    }

    public static _Weather GiveWeatherFor(string w) {
        // Exact match only; any other string, null included, falls back to Sunny, so
        // GiveWeatherStringFor round-trips both values.
        if (w == "Sunny") return _Weather.Sunny;
        else if (w == "Rain") return _Weather.Rain;
        else return _Weather.Sunny;
    }
}

/*
 * Value structs that collect analytics event fields and flatten them into string-keyed
 * dictionaries. Each As* method builds a new dictionary with fixed key strings, so changing a key
 * string changes the keys every consumer reads. Battle types are turned into reported values by
 * AnalyticsManager.BattleTypeAnalytics.
 */
using System.Collections.Generic;
using EasyMobile;
using UnityEngine.Purchasing;

public struct BuyEventParams
{
	public BuyType BuyType;
	public string ProductName;
	public double Cost; 
	public string Place;
	public Product Product;

	/// <summary>
	/// The cast truncates Cost: 4.99 becomes 4. The currency is always reported as gold, whatever
	/// BuyType holds.
	/// </summary>
	public Dictionary<string, object> AsBuyDict()
	{
		var analyticsEvent = new Dictionary<string, object>
		{
			{ "type currency", "gold" },
			{"cost", (int)Cost},
			{"item", ProductName}
		};
		return analyticsEvent;
	}

	/// <summary>
	/// Product must be set: both this method and AsClickDict read its definition, and a default
	/// struct leaves it null. The decimal localized price is converted to double.
	/// </summary>
	public Dictionary<string, object> AsPurchaseDict()
	{
		var analyticsEvent = new Dictionary<string, object>
		{
			{ "id in-app", Product.definition.id },
			{"place", Place },
			{"cost", (double)Product.metadata.localizedPrice},
			{"reciept", Product.receipt}
		};
		return analyticsEvent;
	}

	public Dictionary<string, object> AsClickDict()
	{
		var analyticsEvent = new Dictionary<string, object>
		{
			{ "id in-app", Product.definition.id },
			{"place", Place }
		};
		return analyticsEvent;
	}
}

public struct ChestOpenEventParams
{
	public string Place;
	public string Reward;
	public int Value;

	public Dictionary<string, object> AsDict()
	{
		var analyticsEvent = new Dictionary<string, object>
		{		
			{"place", Place },
			{"type prize", Reward	},
			{"count", Value }
		};
		return analyticsEvent;
	}
}

public struct DailyGiftEventParams
{
	public int Day;
	public int Claim;
	public bool Skipped;

	public Dictionary<string, object> AsDict()
	{
		var analyticsEvent = new Dictionary<string, object>
		{
			{"day", Day},
			{"claim", Claim},
			{"skip next day", Skipped}
		};
		return analyticsEvent;
	}


}

public struct GameStartEventParams
{
	public string Character;
	public BattleTypeEnum GameType;

	public Dictionary<string, object> AsDict()
	{
		var analyticsEvent = new Dictionary<string, object>
		{
			{"character", Character},
			{"type game", AnalyticsManager.BattleTypeAnalytics(GameType)}
		};
		return analyticsEvent;
	}
}

/// <summary>
/// Gives three views of one game end: AsExitDict without totals or result, AsTutorialDict with only
/// duration, shots and accuracy, and AsDict with everything. IsExit appears in none of them.
/// </summary>
public struct GameEndEventParams
{
	public BattleTypeEnum GameType;
	public string Character;
	public int Duration;
	public int NumberOfShots;
	public float Accuracy;
	public int TotalGames;
	public bool Fatality;
	public bool Win;
	public bool IsExit;

	public Dictionary<string, object> AsExitDict()
	{
		var analyticsEvent = new Dictionary<string, object>
		{
			{"type game", AnalyticsManager.BattleTypeAnalytics(GameType)},
			{"character", Character},
			{"duration", Duration},
			{"number of shots", NumberOfShots},
			{"accuracy", Accuracy}
		};
		return analyticsEvent;
	}

	public Dictionary<string, object> AsTutorialDict()
	{
		var analyticsEvent = new Dictionary<string, object>
		{
			{"duration", Duration},
			{"number of shots", NumberOfShots},
			{"accuracy", Accuracy}
		};
		return analyticsEvent;
	}

	public Dictionary<string, object> AsDict()
	{
		var analyticsEvent = new Dictionary<string, object>
		{
			{"type game", AnalyticsManager.BattleTypeAnalytics(GameType) },
			{"character", Character},
			{"duration", Duration},
			{"number of shots", NumberOfShots},
			{"accuracy", Accuracy},
			{"count game end", TotalGames},
			{"fatality", Fatality ? "yes" : "no"},
			{"result game", Win ? "win" : "lose"}
		};
		return analyticsEvent;
	}
}

public struct ThrowEventParams
{
	public string Player;
	public float	Power, Angle;
	public bool 	Hit, HeadshotHit;
	public float	DistanceBetweenPlayers, HitDistanceFromPlayer;

	public Dictionary<string, object> AsDict()
	{
		var analyticsEvent = new Dictionary<string, object>
		{
			{"player", Player},
			{"power", Power},
			{"angle", Angle},
			{"hit", Hit},
			{"headshot", HeadshotHit},
			{"distance_between_players", DistanceBetweenPlayers},
			{"distance_from_target", HitDistanceFromPlayer}
		};
		return analyticsEvent;
	}
}

public struct SecondChanceEventParams
{
	public bool ForGold;
	public bool ForAd;
	public bool TimedOut;
	public int	SecondsLeft;

	public Dictionary<string, object> AsDict ()
	{
		// Entries are added one at a time with Add, so a repeated key would throw
		// ArgumentException, just as a repeated key in the other methods' initializers would.
		var analyticsEvent = new Dictionary<string, object> ();
			analyticsEvent.Add ("for_gold", ForGold);
			analyticsEvent.Add ("for_ad", ForAd);
			analyticsEvent.Add ("timed_out", TimedOut);
		analyticsEvent.Add ("seconds_left", SecondsLeft);
		return analyticsEvent;
	}
}

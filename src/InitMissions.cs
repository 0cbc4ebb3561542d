/*
 * Rebuilds the shared Config.AllMissions list with 24 fixed drift missions, each a OneMission
 * filled field by field and appended in Id order. The eight spots are visited in the same order
 * three times (spotIds 1, 6, 7, 3, 4, 2, 8, 5). So Ids 1–8, 9–16 and 17–24 form three rounds over
 * the same tracks. Later rounds raise the star1 target and the coin reward, and the last round
 * sets opt3 to 1.
 */
using System.Collections.Generic;
using UnityEngine;

public static class InitMissions
{

	/// <summary>
	/// Calling this again yields the same 24 entries rather than 48, because an existing list is
	/// emptied first and a null list is replaced by a new one. Entries are added with Ids 1 to 24
	/// in order, so afterwards AllMissions[i].Id equals i + 1; for example, index 8 holds Id 9.
	/// </summary>
	public static void setAllMissions ()
	{
		// Clear runs only on a non-empty list, and an existing list instance is kept rather than
		// replaced, so any code holding a reference to it sees the refilled list.
		if (Config.AllMissions != null) {
			if (Config.AllMissions.Count > 0) {
				Config.AllMissions.Clear ();
			}
		} else {
			Config.AllMissions = new List<OneMission> ();
		}

		//port

		OneMission oneMission = new OneMission ();
		// Every mission shares Type typeTrackDrift, star3 20, star2 10 and opt1 1. Only spotId, star1, line1,
		// opt2, opt3, coin and sometimes traffic vary between entries.
		oneMission.Id = 1;
		oneMission.spotId = 1;    	//port
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		// star1 differs per track and per round: the port track (spotId 1) has 1500 here, 4100 at
		// Id 9 and 6900 at Id 17.
		oneMission.star1 = 1500;
		oneMission.line1 = "码头赛道";    	//port
		oneMission.opt1 = 1;
		oneMission.opt2 = 80;
		oneMission.opt3 = 0;
		// Coin rewards step by position in the list rather than by round: 500 for Ids 1–5, 1000
		// for 6–10, 1600 for 11–15, 2500 for 16–20 and 3500 for 21–24. So the reward tiers do not
		// line up with the eight-track rounds.
		oneMission.coin = 500;
		Config.AllMissions.Add (oneMission);

		//main

		oneMission = new OneMission ();
		oneMission.Id = 2;
		oneMission.spotId = 6;    //main
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 3600;
		oneMission.line1 = "主场赛道";    //main
		oneMission.opt1 = 1;
		oneMission.opt2 = 80;
		oneMission.opt3 = 0;
		oneMission.coin = 500;
		// traffic is set to false for spotIds 6, 7, 8 and 5 in every round. Entries for spots 1,
		// 3, 4 and 2 never set it and keep whatever value a new OneMission starts with.
		oneMission.traffic = false;
		Config.AllMissions.Add (oneMission);

		//wood

		oneMission = new OneMission ();
		oneMission.Id = 3;
		oneMission.spotId = 7;    //wood
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 4600;
		oneMission.line1 = "森林赛道";    //wood
		oneMission.opt1 = 1;
		// opt2 varies by track but not steadily by round: the wood track uses 90 here and 80 at
		// Ids 11 and 19.
		oneMission.opt2 = 90;
		oneMission.opt3 = 0;
		oneMission.coin = 500;
		oneMission.traffic = false;
		Config.AllMissions.Add (oneMission);

		//mountain

		oneMission = new OneMission ();
		oneMission.Id = 4;
		oneMission.spotId = 3;   // mountain
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 5800;
		oneMission.line1 = "山脉赛道";    // mountain
		oneMission.opt1 = 1;
		oneMission.opt2 = 100;
		oneMission.opt3 = 0;
		oneMission.coin = 500;
		Config.AllMissions.Add (oneMission);

		//park
		oneMission = new OneMission ();
		oneMission.Id = 5;
		oneMission.spotId = 4; // park
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 2400;
		oneMission.line1 = "公园赛道"; // park
		oneMission.opt1 = 1;
		oneMission.opt2 = 85;
		oneMission.opt3 = 0;
		oneMission.coin = 500;
		Config.AllMissions.Add (oneMission);

		// speed

		oneMission = new OneMission ();
		oneMission.Id = 6;
		oneMission.spotId = 2;     // speed
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 7500;
		oneMission.line1 = "竞速赛道";   // speed
		oneMission.opt1 = 1;
		oneMission.opt2 = 120;
		oneMission.opt3 = 0;
		oneMission.coin = 1000;
		Config.AllMissions.Add (oneMission);

		// sea

		oneMission = new OneMission ();
		oneMission.Id = 7;
		oneMission.spotId = 8;   // sea
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 6000;
		oneMission.line1 = "大桥赛道";   // sea
		oneMission.opt1 = 1;
		oneMission.opt2 = 125;
		oneMission.opt3 = 0;
		oneMission.coin = 1000;
		oneMission.traffic = false;
		Config.AllMissions.Add (oneMission);

		// church

		oneMission = new OneMission ();
		oneMission.Id = 8;
		oneMission.spotId = 5;  // church
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 4300;
		oneMission.line1 = "教堂赛道"; // church
		oneMission.opt1 = 1;
		oneMission.opt2 = 80;
		oneMission.opt3 = 0;
		oneMission.coin = 1000;
		oneMission.traffic = false;
		Config.AllMissions.Add (oneMission);


		// port

		oneMission = new OneMission ();
		// Second round: same spot order as Ids 1–8, with star1 raised on every track; for example,
		// main street goes from 3600 at Id 2 to 7200 at Id 10.
		oneMission.Id = 9;
		oneMission.spotId = 1;  // port
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 4100;
		oneMission.line1 = "码头赛道";  // port 
		oneMission.opt1 = 1;
		// opt2 can also drop in a later round: the port track goes from 80 at Id 1 to 55 here and
		// at Id 17.
		oneMission.opt2 = 55;
		oneMission.opt3 = 0;
		oneMission.coin = 1000;
		Config.AllMissions.Add (oneMission);

		oneMission = new OneMission ();
		oneMission.Id = 10;
		oneMission.spotId = 6;  // main street
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 7200;
		oneMission.line1 = "主场赛道"; // main street 
		oneMission.opt1 = 1;
		oneMission.opt2 = 80;
		oneMission.opt3 = 0;
		oneMission.coin = 1000;
		oneMission.traffic = false;
		Config.AllMissions.Add (oneMission);

		// wood

		oneMission = new OneMission ();
		oneMission.Id = 11;
		oneMission.spotId = 7;
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 7400;
		oneMission.line1 = "森林赛道";
		oneMission.opt1 = 1;
		oneMission.opt2 = 80;
		oneMission.opt3 = 0;
		oneMission.coin = 1600;
		oneMission.traffic = false;
		Config.AllMissions.Add (oneMission);

		// mountain

		oneMission = new OneMission ();
		oneMission.Id = 12;
		oneMission.spotId = 3;
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 11500;
		oneMission.line1 = "山脉赛道"; 
		oneMission.opt1 = 1;
		oneMission.opt2 = 90;
		oneMission.opt3 = 0;
		oneMission.coin = 1600;
		Config.AllMissions.Add (oneMission);


		// park

		oneMission = new OneMission ();
		oneMission.Id = 13;
		oneMission.spotId = 4;
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 5700;
		oneMission.line1 = "公园赛道"; 
		oneMission.opt1 = 1;
		oneMission.opt2 = 85;
		oneMission.opt3 = 0;
		oneMission.coin = 1600;
		Config.AllMissions.Add (oneMission);

		// speed

		oneMission = new OneMission ();
		oneMission.Id = 14;
		oneMission.spotId = 2;
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 12400;
		oneMission.line1 = "竞速赛道"; 
		oneMission.opt1 = 1;
		oneMission.opt2 = 120;
		oneMission.opt3 = 0;
		oneMission.coin = 1600;
		Config.AllMissions.Add (oneMission);

		// sea

		oneMission = new OneMission ();
		oneMission.Id = 15;
		oneMission.spotId = 8;
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 9500;
		oneMission.line1 = "大桥赛道"; 
		oneMission.opt1 = 1;
		oneMission.opt2 = 120;
		oneMission.opt3 = 0;
		oneMission.coin = 1600;
		oneMission.traffic = false;
		Config.AllMissions.Add (oneMission);

		// church

		oneMission = new OneMission ();
		oneMission.Id = 16;
		oneMission.spotId = 5;
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 7500;
		// line1 for the church spot uses different text here and at Id 24 than at Id 8; only
		// spotId 5 stays the same across the three church entries.
		oneMission.line1 = "教会赛道"; 
		oneMission.opt1 = 1;
		oneMission.opt2 = 80;
		oneMission.opt3 = 0;
		oneMission.coin = 2500;
		oneMission.traffic = false;
		Config.AllMissions.Add (oneMission);

		// port

		oneMission = new OneMission ();
		// Third round: opt3 is 1 for every entry from here to Id 24, while all earlier entries use
		// 0.
		oneMission.Id = 17;
		oneMission.spotId = 1;
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 6900;
		oneMission.line1 = "码头赛道"; 
		oneMission.opt1 = 1;
		oneMission.opt2 = 55;
		oneMission.opt3 = 1;
		oneMission.coin = 2500;
		Config.AllMissions.Add (oneMission);

		// main

		oneMission = new OneMission ();
		oneMission.Id = 18;
		oneMission.spotId = 6;
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 10900;
		oneMission.line1 = "主场赛道"; 
		oneMission.opt1 = 1;
		oneMission.opt2 = 80;
		oneMission.opt3 = 1;
		oneMission.coin = 2500;
		oneMission.traffic = false;
		Config.AllMissions.Add (oneMission);

		// wood

		oneMission = new OneMission ();
		oneMission.Id = 19;
		oneMission.spotId = 7;
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 10300;
		oneMission.line1 = "森林赛道"; 
		oneMission.opt1 = 1;
		oneMission.opt2 = 80;
		oneMission.opt3 = 1;
		oneMission.coin = 2500;
		oneMission.traffic = false;
		Config.AllMissions.Add (oneMission);

		// mountain

		oneMission = new OneMission ();
		oneMission.Id = 20;
		oneMission.spotId = 3;
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		// star1 peaks in this round, e.g. mountain goes 5800, 11500, 18100 across Ids 4, 12 and
		// 20. The highest value overall is 18700, for speed at Id 22.
		oneMission.star1 = 18100;
		oneMission.line1 = "山脉赛道"; 
		oneMission.opt1 = 1;
		oneMission.opt2 = 90;
		oneMission.opt3 = 1;
		oneMission.coin = 2500;
		Config.AllMissions.Add (oneMission);

		// park

		oneMission = new OneMission ();
		oneMission.Id = 21;
		oneMission.spotId = 4;
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 9300;
		oneMission.line1 = "公园赛道"; 
		oneMission.opt1 = 1;
		oneMission.opt2 = 80;
		oneMission.opt3 = 1;
		oneMission.coin = 3500;
		Config.AllMissions.Add (oneMission);

		// speed

		oneMission = new OneMission ();
		oneMission.Id = 22;
		oneMission.spotId = 2;
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 18700;
		oneMission.line1 = "竞速赛道"; 
		oneMission.opt1 = 1;
		oneMission.opt2 = 120;
		oneMission.opt3 = 1;
		oneMission.coin = 3500;
		Config.AllMissions.Add (oneMission);

		// sea

		oneMission = new OneMission ();
		oneMission.Id = 23;
		oneMission.spotId = 8;
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 14300;
		oneMission.line1 = "大桥赛道"; 
		oneMission.opt1 = 1;
		oneMission.opt2 = 120;
		oneMission.opt3 = 1;
		oneMission.coin = 3500;
		oneMission.traffic = false;
		Config.AllMissions.Add (oneMission);

		// church

		oneMission = new OneMission ();
		oneMission.Id = 24;
		oneMission.spotId = 5;
		oneMission.Type = Config.typeTrackDrift;
		oneMission.star3 = 20;
		oneMission.star2 = 10;
		oneMission.star1 = 11800;
		oneMission.line1 = "教会赛道"; 
		oneMission.opt1 = 1;
		oneMission.opt2 = 80;
		oneMission.opt3 = 1;
		oneMission.coin = 3500;
		oneMission.traffic = false;
		Config.AllMissions.Add (oneMission);
	}

}

/*
 * Small helpers shared by the scripts: distances, angles, random picks, number and time
 * formatting, colours, switching a particle system's emission, and reading a saved day.
 */
using System.Globalization;
using UnityEngine;

public static class Utils {

	static NumberFormatInfo spaceFormat = new NumberFormatInfo { NumberGroupSeparator = " ", NegativeSign = "-" };

	// distance between two points
	public static float DistanceFast(Vector3 a, Vector3 b)
	{
		float dx = a.x - b.x;
		float dy = a.y - b.y;
		float dz = a.z - b.z;
		return Mathf.Sqrt(dx * dx + dy * dy + dz * dz);
	}

	// index in Config.AllMissions of the mission with this Id; 0 when none has it
	public static int MissionGetPosFromId(int id)
	{
		for (int i = 0; i < Config.AllMissions.Count; i++)
		{
			if (Config.AllMissions[i].Id == id)
				return i;
		}
		return 0;
	}

	// angle brought into -180..180, e.g. 350 gives -10
	public static float Angle180(float angle)
	{
		angle = angle % 360f;
		if (angle > 180f)
			angle -= 360f;
		else if (angle < -180f)
			angle += 360f;
		return angle;
	}

	// random int from 0 to nb-1
	public static int nbRandom(int nb)
	{
		return Random.Range(0, nb);
	}

	// random sense : -1 or 1
	public static int nbRandomSens()
	{
		if (Random.Range(0, 2) == 0)
			return -1;
		return 1;
	}

	// thousands separated by a space : 1234567 gives "1 234 567"
	public static string FormatSpaceNumber(int nb)
	{
		return nb.ToString("#,0", spaceFormat);
	}

	// seconds as minutes and seconds : 75.4 gives "01:15"
	public static string FormatSeconds(float seconds)
	{
		int total = Mathf.FloorToInt(Mathf.Max(0f, seconds));
		int min = total / 60;
		int sec = total % 60;
		return min.ToString("00") + ":" + sec.ToString("00");
	}

	// moves value toward target by the factor t (0 to 1)
	public static float SmoothFollow(float value, float target, float t)
	{
		return Mathf.Lerp(value, target, t);
	}

	// the colour darkened by dark (0 keeps it, 1 gives black), alpha kept
	public static Color DarkFromColor(Color c, float dark)
	{
		float k = 1f - Mathf.Clamp01(dark);
		return new Color(c.r * k, c.g * k, c.b * k, c.a);
	}

	// a random colour between the two
	public static Color RandomFrom2Color(Color c1, Color c2)
	{
		return Color.Lerp(c1, c2, Random.value);
	}

	// place in a race : 1 gives "1st", 2 "2nd", 3 "3rd", 4 "4th", 11 "11th", 22 "22nd"
	public static string NbToPos(int nb)
	{
		int last2 = nb % 100;
		if (last2 >= 11 && last2 <= 13)
			return nb + "th";
		switch (nb % 10)
		{
		case 1: return nb + "st";
		case 2: return nb + "nd";
		case 3: return nb + "rd";
		}
		return nb + "th";
	}

	// A day saved in the round-trip form ("o") reads back under any device language; an older save,
	// in the device's own format, reads as it was written.
	public static System.DateTime ParseDay(string s)
	{
		System.DateTime day;
		return System.DateTime.TryParseExact(s, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out day) ? day : System.DateTime.Parse(s);
	}

	public static void EnableEmission(this ParticleSystem particles, bool enabled)
	{
		ParticleSystem.EmissionModule emission = particles.emission;
		emission.enabled = enabled;
	}
}

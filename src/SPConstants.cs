/*
 * Looks up cosine and sine from a fixed table for whole-degree angles that are multiples of 15,
 * instead of computing them. Negative inputs are shifted by 360 first, so -90 becomes 270. Any
 * angle not listed, such as 10, 400 or -375, leaves the result at 0.
 */
using UnityEngine;

public class SPConstants : MonoBehaviour {

	/// <summary>
	/// Returns the cosine of angle in degrees from the table below; both 0 and 360 give 1.
	/// </summary>
	public static double getCosValue(int angle)
	{
		// Only one shift is applied, so inputs from -1 to -360 map into 0 to 359, while lower
		// values stay negative and fall through to 0.
		if (angle < 0) {
			angle = 360 + angle;
		}

		// This is the default returned when no case matches, and it cannot be told apart from the
		// real results for 90 and 270.
		double val = 0;
		switch (angle) {
		case 0:
			val = 1.0;
			break;
		case 15:
			val = 0.96592582628906830;
			break;
		case 30:
			val = 0.86602540378443860;
			break;
		case 45:
			val = 0.70710678118654760;
			break;
		case 60:
			val = 0.50000000000000000;
			break;
		case 75:
			val = 0.25881904510252075;
			break;
		case 90:
			val = 0.00000000000000000;
			break;
		case 105:
			val = -0.25881904510252074;
			break;
		case 120:
			val = -0.5000000000000000;
			break;
		case 135:
			val = -0.7071067811865476;
			break;
		case 150:
			val = -0.8660254037844386;
			break;
		case 165:
			val = -0.9659258262890683;
			break;
		case 180:
			val = -1.000000000000000;
			break;

		case 195:
			val = -0.9659258262890683;
			break;
		case 210:
			val = -0.8660254037844386;
			break;
		case 225:
			val = -0.7071067811865476;
			break;
		case 240:
			val = -0.5000000000000000;
			break;
		case 255:
			val = -0.25881904510252074;
			break;
		case 270:
			val = 0.0000000000000000;
			break;
		case 285:
			val = 0.25881904510252075;
			break;
		case 300:
			val = 0.50000000000000000;
			break;
		case 315:
			val = 0.70710678118654760;
			break;
		case 330:
			val = 0.86602540378443860;
			break;
		case 345:
			val = 0.96592582628906830;
			break;
		case 360:
			val = 1.000000000000000;  
			break;
		}
		return val;
	}
	/// <summary>
	/// Returns the sine of angle in degrees, using the same table lookup and negative-angle shift
	/// as getCosValue; for example, -30 becomes 330 and yields -0.5.
	/// </summary>
	public static double getSinValue(int angle)
	{
		double val = 0;
		if (angle < 0) {
			angle = 360 + angle;
		}
		switch (angle) {
		case 0:
			val = 0.00000000000000000;
			break;
		case 15:
			val = 0.25881904510252075;
			break;
		case 30:
			val = 0.50000000000000000;
			break;
		case 45:
			val = 0.70710678118654760;
			break;
		case 60:
			val = 0.86602540378443860;
			break;
		case 75:
			val = 0.96592582628906830;
			break;
		case 90:
			val = 1.00000000000000000;
			break;
		case 105:
			val = 0.96592582628906830;
			break;
		case 120:
			val = 0.86602540378443860;
			break;
		case 135:
			val = 0.7071067811865476;
			break;
		case 150:
			val = 0.50000000000000000;
			break;
		case 165:
			val = 0.25881904510252074;
			break;
		case 180:
			val = 0.00000000000000000;
			break;
		case 195:
			val = -0.25881904510252074;
			break;
		case 210:
			val = -0.5000000000000000;
			break;
		case 225:
			val = -0.7071067811865476;
			break;
		case 240:
			val = -0.8660254037844386;
			break;
		case 255:
			val = -0.9659258262890683;
			break;
		case 270:
			val = -1.0000000000000000;
			break;
		case 285:
			val = -0.9659258262890683;
			break;
		case 300:
			val = -0.8660254037844386;
			break;
		case 315:
			val = -0.7071067811865476;
			break;
		case 330:
			val = -0.5000000000000000;
			break;
		case 345:
			val = -0.25881904510252074;
			break;
		case 360:
			val = 0.00000000000000000;
			break;

		}
		return val;
	}
}

using UnityEngine;

public class HeartCounter : MonoBehaviour {
	// An array of five digits to display the score on the screen.
	public NumberDisplay[] digits;
	
	// The actual score, identified by a static field so that other classes can see it
	public static int globalScore;
	
	// The number of points this particular Heart Counter has scored
	public int hearts;
	
	// Adds a new heart to the counter the lazy way w/SendMessage, since hearts don't have references to this
	public void AddHeart() {
		hearts += 1;
		
		globalScore += 1;	// Should update the number below
		
		// All digits are hidden first so leading zeros stay blank; only digits the score reaches
		// are shown.
		for (int i = 0; i < digits.Length; i ++) {
			digits[i].HideDigit ();
		}
		
		digits[0].SetDigit(globalScore % 10);
		if (globalScore >= 10) { digits[1].SetDigit(globalScore / 10 % 10); }
		if (globalScore >= 100) { digits[2].SetDigit(globalScore / 100 % 10); }
		if (globalScore >= 1000) { digits[3].SetDigit(globalScore / 1000 % 10); }
		// Five digits show scores up to 99999; above that the top digit wraps.
		if (globalScore >= 10000) { digits[4].SetDigit(globalScore / 10000 % 10); }
	}
}

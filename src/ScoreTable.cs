/*
 * Turns a minigame score, passed as text, into a letter grade from F to S. The static GetMark
 * holds one threshold ladder per minigame; some ladders reward high scores and others reward low
 * ones.
 */
using UnityEngine;

public class ScoreTable : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public enum Minigame {
		none,
		sodaRocket,
		puzzle,
		catchPen,
		catchHentai,
		climbWall,
		rSP,
		balloonFoo,
		containers
	}

	public Minigame minigame;

	/// <summary>
	/// Each case parses the string with float.Parse, which throws on text that is not a number. It
	/// then walks its thresholds in order, and the first match wins. Minigame.none, and any value
	/// that fails every comparison, returns an empty string.
	/// </summary>
	public static string GetMark(Minigame mg, string score) {
		float sc;
		switch(mg) {
		// Higher is better: 60 fails <20, <35 and <55 but passes <70, which gives C; exactly 95
		// reaches S.
		case Minigame.sodaRocket:
			sc = float.Parse(score);
			if (sc < 20f) {
				return "F";
			} else if (sc < 35f) {
				return "E";
			} else if (sc < 55f) {
				return "D";
			} else if (sc < 70f) {
				return "C";
			} else if (sc < 80f) {
				return "B";
			} else if (sc < 95f) {
				return "A";
			} else if (sc >= 95f) {
				return "S";
			}
			break;
		case Minigame.containers:
			sc = float.Parse(score);
			if (sc < 8f) {
				return "F";
			} else if (sc < 12f) {
				return "E";
			} else if (sc < 18f) {
				return "D";
			} else if (sc < 24f) {
				return "C";
			} else if (sc < 30f) {
				return "B";
			} else if (sc < 40f) {
				return "A";
			} else if (sc >= 40f) {
				return "S";
			}
			break;
		// Lower is better here, with the same cut points as sodaRocket in reverse: 30 gives A.
		case Minigame.puzzle:
			sc = float.Parse(score);
			if (sc < 20f) {
				return "S";
			} else if (sc < 35f) {
				return "A";
			} else if (sc < 55f) {
				return "B";
			} else if (sc < 70f) {
				return "C";
			} else if (sc < 80f) {
				return "D";
			} else if (sc < 95) {
				return "E";
			} else if (sc >= 95f) {
				return "F";
			}
			break;
		// Lower is also better: 11 fails <7 and <10 but passes <12, which gives B.
		case Minigame.rSP:
			sc = float.Parse(score);
			if (sc < 7f) {
				return "S";
			} else if (sc < 10f) {
				return "A";
			} else if (sc < 12f) {
				return "B";
			} else if (sc < 14f) {
				return "C";
			} else if (sc < 16f) {
				return "D";
			} else if (sc < 19) {
				return "E";
			} else if (sc >= 19f) {
				return "F";
			}
			break;
		// Strict > comparisons put boundary values in the lower grade: exactly 25 gives A, not S.
		case Minigame.catchPen:
			sc = float.Parse(score);
			if (sc > 25f) {
				return "S";
			} else if (sc > 20f) {
				return "A";
			} else if (sc > 18f) {
				return "B";
			} else if (sc > 15f) {
				return "C";
			} else if (sc > 12f) {
				return "D";
			} else if (sc > 7) {
				return "E";
			} else if (sc <= 7f) {
				return "F";
			}
			break;
		case Minigame.catchHentai:
			sc = float.Parse(score);
			if (sc > 60f) {
				return "S";
			} else if (sc > 55f) {
				return "A";
			} else if (sc > 50f) {
				return "B";
			} else if (sc > 40f) {
				return "C";
			} else if (sc > 30f) {
				return "D";
			} else if (sc > 15) {
				return "E";
			} else if (sc <= 15f) {
				return "F";
			}
			break;
		// Exactly 600 gives A; only scores above 600 reach S.
		case Minigame.climbWall:
			sc = float.Parse(score);
			if (sc > 600f) {
				return "S";
			} else if (sc > 550f) {
				return "A";
			} else if (sc > 500f) {
				return "B";
			} else if (sc > 350f) {
				return "C";
			} else if (sc > 250f) {
				return "D";
			} else if (sc > 100) {
				return "E";
			} else if (sc <= 100f) {
				return "F";
			}
			break;
		// 3 fails every check down to >4 but passes >2, which gives E.
		case Minigame.balloonFoo:
			sc = float.Parse(score);
			if (sc > 14f) {
				return "S";
			} else if (sc > 12f) {
				return "A";
			} else if (sc > 10f) {
				return "B";
			} else if (sc > 7f) {
				return "C";
			} else if (sc > 4f) {
				return "D";
			} else if (sc > 2) {
				return "E";
			} else if (sc <= 2f) {
				return "F";
			}
			break;
		}
		return string.Empty;
	}
}

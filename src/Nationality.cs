/*
 * Describes one team's display data. Each constructed nation takes the next counter value as num,
 * while the parameterless constructor marks an empty nation with -1, which isEmpty detects.
 */
using UnityEngine;

public class Nationality {

    public string name;
    public string shortName;
    public string flagTextureName;
    public string uniformTextureName;
    public int num;
    public float displayRotation;
    public Color sockColor;

	public Nationality() {
		num = -1;
	}

    public Nationality(string n, string f, string u, float rot, Color c) {
        name = n;
        flagTextureName = f;
        uniformTextureName = u;
        num = Global.currentNationNum++;
        shortName = f;
        displayRotation = rot;
        sockColor = c;
    }

	public bool isEmpty () {
		return num == -1;
	}
}

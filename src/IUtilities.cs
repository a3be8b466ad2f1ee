/*
 * Hands back the Type of Utilities.PlayerPrefs rather than an instance.
 */
using System;
using UnityEngine;

public class IUtilities {

	public static Type GetPlayerPref(){
		return typeof(Utilities.PlayerPrefs);
	}
}

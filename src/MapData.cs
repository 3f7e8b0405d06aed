/*
 * Holds static theme data and flags shared across scenes without any instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapData : MonoBehaviour 
{
	public static float OLD_VERSION = 0;
	public static float NEW_VERSION = 1;
	
	public static bool isFirst = true;
	public static List<ThemeVO> Theme = new List<ThemeVO>() ;
}

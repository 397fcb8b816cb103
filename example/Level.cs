using UnityEngine;

public static class Level
{
	public static void CityFinal() { Scenes.MainCamera("mainCamera"); }
}

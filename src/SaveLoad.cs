/*
 * Stores the current score as JSON in the persistent data folder; on load, it raises ScMain's best
 * score only if the stored one is higher.
 */
using UnityEngine;
using System.IO;

public static class SaveLoad {
	
	public static void Save() {
		DatosGuardar guardar = new DatosGuardar ();
		guardar.puntaje = ScMain.scMain.puntaje;
		
		File.WriteAllText (Application.persistentDataPath + "/savedGames.gd", JsonUtility.ToJson (guardar));
	}
	
	public static void Load() {
		if (File.Exists (Application.persistentDataPath + "/savedGames.gd")) {
			DatosGuardar guardar;
			try {
				guardar = JsonUtility.FromJson<DatosGuardar> (File.ReadAllText (Application.persistentDataPath + "/savedGames.gd"));
			} catch (System.ArgumentException) {
				return;
			}
			if (guardar != null && ScMain.scMain.puntajeMax < guardar.puntaje) {
				ScMain.scMain.puntajeMax = guardar.puntaje;
			}
		}
	}

	[System.Serializable]
	private class DatosGuardar {	
		public int puntaje;
	}

}

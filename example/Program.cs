// The host's part: builds what scenes 0 and 1 would hold (engine scenes are not written; the art
// is blank placeholders with names), runs the frames and plays as a player would.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program {
	
	/// <summary>
	/// There are fifty frames per simulated second, so each frame moves the clock forward by paso =
	/// 0.02 s.
	/// </summary>
	const float cuadros = 50f, paso = 1 / cuadros;
	
	public static void Main (string[] args) {
		// The builder must be set before LoadScene, because LoadScene clears the objects and then
		// calls it with the index.
		SceneManager.build = Escena;
		SceneManager.LoadScene (0);
		// Half a second is 25 frames; the first of them sends Start to the splash and the menu.
		Correr (0.5f);
		// The splash's animation calls Iniciar at its end.
		Buscar<SplashLunatic> ().Iniciar ();
		var menu = ScMenu.scMenu;
		Correr (0.5f);
		for (int s = 1; s <= 6; s++) {
			Correr (1f);
			// The clip can still be null before the first sound plays; the test finds none at 0.9
			// s.
			Console.WriteLine (Time.time.ToString ("0.0") + " s: clip " + menu.audioAnimadores.clip?.name + ", mujer " + menu.imagenMujer.sprite.name + ", hombre " + menu.imagenHpombre.sprite.name);
		}
		menu.CambiarNivel ();
		Jugar ();
		Console.WriteLine ("Puntaje " + ScMain.scMain.puntaje + ", mejor " + ScMain.scMain.puntajeMax);
		Correr (3f);
		Console.WriteLine ("Confeti cayendo: " + Todos<Confeti> ().Count);
		Buscar<FacebookManager> ().Compartir ();
		
		// The page answers the request for the profile; the player posts to the wall.
		var web = Buscar<WebCommunication> ();
		// The photo comes from the second argument, or is foto.png beside the program. The full
		// path lets GetDirectoryName give the folder that the server serves.
		var foto = Path.GetFullPath (args.Length > 1 ? args[1] : Path.Combine (AppContext.BaseDirectory, "foto.png"));
		var servidor = new SocialServer (Path.GetDirectoryName (foto));
		web.SetFacebookProfileName (args.Length > 0 ? args[0] : "Jugador");
		// The server answers a GET with the file of the same name from that folder, so the URL
		// needs only the escaped file name.
		web.SetFacebookProfilePhoto (servidor.url + Uri.EscapeDataString (Path.GetFileName (foto)));
		web.m_publishUrl = servidor.url + "publishtowall.php";
		// GUI.Button returns true for this label in the next frame's OnGUI. Frame clears it
		// afterwards, so the button is pressed only once.
		GUI.pressed = "Post sth to my wall!";
		// The condition never holds, so all 50 frames run, which takes about one second of real
		// time because of the 20 ms sleeps.
		Esperar (() => false, 50);
		Console.WriteLine ("Nombre: " + web.m_guiText.text + ", foto " + web.m_guiTexture.pixelInset.width + "x" + web.m_guiTexture.pixelInset.height);
	}
	
	/// <summary>
	/// Index 0 builds the splash and the menu; any other index builds the game.
	/// </summary>
	public static void Escena (int indice) {
		if (indice == 0) {
			Crear<SplashLunatic> ("Splash");
			var menu = Crear<ScMenu> ("Menu");
			menu.audioAnimadores = menu.gameObject.AddComponent<AudioSource> ();
			menu.sonidosAnimadores = new[] { new AudioClip { name = "mujer" }, new AudioClip { name = "hombre" } };
			menu.delayMujer = new[] { 0.3f, 1f, 1f, 0.5f };
			menu.delayHombre = new[] { 0.3f, 1f, 1f };
			menu.spriteMujer = Sprites ("mujer");
			menu.spriteHombre = Sprites ("hombre");
			menu.imagenMujer = Crear<Image> ("Mujer");
			menu.imagenMujer.sprite = menu.spriteMujer[0];
			menu.imagenHpombre = Crear<Image> ("Hombre");
			menu.imagenHpombre.sprite = menu.spriteHombre[0];
		} else {
			var main = Crear<ScMain> ("Main");
			main.textoPuntaje = Crear<Text> ("Puntaje");
			main.textoPuntaje.transform.position = new Vector3 (0, 4, 0);
			main.item = Crear<Interactuable> ("Item", false);
			main.item.velY = 9f;
			main.textoMas = Crear<TextoPuntaje> ("Mas", false);
			main.textoMas.textOn = true;
			main.textoMas.velY = 1f;
			main.textoMas.gameObject.AddComponent<Text> ().text = "+1";
			main.confeti = Crear<ScConfeti> ("Confeti");
			main.confeti.transform.position = new Vector3 (0, 6, 0);
			var pieza = main.confeti.confeti = Crear<Confeti> ("Pieza", false);
			pieza.gameObject.AddComponent<Image> ();
			pieza.colores = new[] { new Color (1, 0, 0), new Color (0, 0, 1) };
			pieza.sprites = Sprites ("confeti");
			var fb = Crear<FacebookManager> ("Facebook");
			// The link and the subtitle hold ?, & and accented text. The test reads each field
			// back from the share URL, so these must survive its escaping.
			fb.link = "http://localhost/juego?a=1&b=2";
			fb.nombre = "Toca y suma";
			fb.subtitulo = "Teletón & juego";
			fb.picture = "http://localhost/icono.png";
			fb.redirect = "http://localhost/";
			var web = Crear<WebCommunication> ("Web");
			web.m_guiTexture = web.gameObject.AddComponent<GUITexture> ();
			web.m_guiText = web.gameObject.AddComponent<GUIText> ();
		}
	}
	
	// The player taps each item as it passes the middle of the screen, until play stops.
	public static void Jugar () {
		do {
			foreach (var item in Todos<Interactuable> ())
				if (item.transform.position.y >= 0f) item.Activar ();
			SceneManager.Frame (paso);
		} while (ScMain.scMain.puedeJugar);
	}
	
	public static void Correr (float segundos) {
		// A fractional count rounds up: 0.5 s gives 25 frames, 0.51 s gives 26, and 0 gives none.
		for (int i = 0; i < segundos * cuadros; i++) SceneManager.Frame (paso);
	}
	
	// Runs frames in real time, so that web requests can finish.
	public static void Esperar (Func<bool> hecho, int frames = 250) {
		// hecho is checked before each frame, so a condition that already holds runs no frame at
		// all. The default of 250 frames is about five seconds of sleeping.
		for (int i = 0; i < frames && !hecho (); i++) {
			SceneManager.Frame (paso);
			Thread.Sleep (20);
		}
	}
	
	/// <summary>
	/// Only components of active objects count, in creation order, so inactive templates are left
	/// out. The result is a new list.
	/// </summary>
	public static List<T> Todos<T> () where T : Component => SceneManager.objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<T> ()).ToList ();
	/// <summary>
	/// This gives null when no active object has a T.
	/// </summary>
	public static T Buscar<T> () where T : Component => Todos<T> ().FirstOrDefault ();
	
	static T Crear<T> (string nombre, bool activo = true) where T : Component, new() {
		var go = new GameObject (nombre);
		go.SetActive (activo);
		return go.AddComponent<T> ();
	}
	
	static Sprite[] Sprites (string nombre) => new[] { new Sprite { name = nombre + "0" }, new Sprite { name = nombre + "1" } };
}

/*
 * Drives the game through the stub's frame loop and checks the menu's timing, the item flow,
 * scoring, the saved best score, the confetti, sharing and the wall post. For each test, the
 * constructor captures console output, points persistentDataPath at a new temporary folder and
 * installs the scene builder; Dispose deletes that folder. Juego loads the game scene, runs it for
 * a number of seconds and returns the round's ScMain.
 */
using System.Web;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JuegoTests : IDisposable {
	
	readonly StringWriter salida = new ();
	
	public JuegoTests () {
		// The stubs and the server report by printing (OpenURL, posted forms, "FaceBook Publish"),
		// so the tests read this writer.
		Console.SetOut (salida);
		// A fresh folder for each test keeps a best score saved by one test out of the others.
		Application.persistentDataPath = Directory.CreateTempSubdirectory ().FullName;
		SceneManager.build = Program.Escena;
	}
	
	public void Dispose () => Directory.Delete (Application.persistentDataPath, true);
	
	static ScMain Juego (float segundos) {
		// LoadScene clears every object, so the returned scMain belongs to this new scene.
		SceneManager.LoadScene (1);
		Program.Correr (segundos);
		return ScMain.scMain;
	}
	
	[Fact]
	public void PresentadoresHablanPorTurnoYJugarCargaElJuego () {
		SceneManager.LoadScene (0);
		var splash = Program.Buscar<SplashLunatic> ();
		splash.Iniciar ();
		Assert.False (splash.gameObject.activeSelf);
		var menu = ScMenu.scMenu;
		// The clock counts from Iniciar, so these checks fall at 0.9, 1.2, 1.4, 3.9 and 4.1
		// seconds.
		Program.Correr (0.9f);
		Assert.Null (menu.audioAnimadores.clip);
		Program.Correr (0.3f);
		Assert.Equal ("mujer", menu.audioAnimadores.clip.name);
		Assert.Same (menu.spriteMujer[0], menu.imagenMujer.sprite);
		Program.Correr (0.2f);
		Assert.Same (menu.spriteMujer[1], menu.imagenMujer.sprite);
		Program.Correr (2.5f);
		Assert.Equal ("mujer", menu.audioAnimadores.clip.name);
		Program.Correr (0.2f);
		Assert.Equal ("hombre", menu.audioAnimadores.clip.name);
		menu.CambiarNivel ();
		Assert.NotNull (Program.Buscar<ScMain> ());
	}
	
	[Fact]
	public void ItemsSubenYSalenPorArriba () {
		// 0.52 s is 26 frames, just past the first 0.5 s interval, so one item has spawned.
		Juego (0.52f);
		var item = Program.Buscar<Interactuable> ();
		Assert.InRange (item.velY, 7f, 9f);
		Program.Correr (2f);
		Assert.DoesNotContain (item.gameObject, SceneManager.objects);
	}
	
	[Fact]
	public void ToqueSumaSoloMientrasSeJuega () {
		var main = Juego (0.52f);
		var tiempo = main.tiempoJuego;
		var item = Program.Buscar<Interactuable> ();
		item.Activar ();
		Assert.Equal ("1", main.textoPuntaje.text);
		Assert.Equal (tiempo + 0.2f, main.tiempoJuego, 0.001f);
		Assert.DoesNotContain (item.gameObject, SceneManager.objects);
		Assert.NotNull (Program.Buscar<TextoPuntaje> ());
		Program.Correr (1.1f);
		Assert.Null (Program.Buscar<TextoPuntaje> ());
		
		// The frames now total 0.52 + 1.1 + 8.7 = 10.32 s, which is more than the 10 s round plus
		// the 0.2 s earned, so play has stopped.
		Program.Correr (8.7f);
		Assert.False (main.puedeJugar);
		item = Program.Buscar<Interactuable> ();
		// A tap after the end must neither score nor remove the item.
		item.Activar ();
		Assert.Equal (1, main.puntaje);
		Assert.Contains (item.gameObject, SceneManager.objects);
	}
	
	[Fact]
	public void SoloElMejorPuntajeSeGuardaYSeCelebraYUnArchivoIlegibleSeIgnora () {
		// Zero seconds runs no frame; Jugar then plays out the whole round.
		var main = Juego (0f);
		Program.Jugar ();
		Assert.True (main.puntaje > 0);
		Assert.Equal (main.puntaje, main.puntajeMax);
		Assert.True (main.confeti.activado);
		
		// Ten seconds without a tap leaves the score at zero, so the best comes only from the save
		// file, and the confetti stays off.
		var peor = Juego (10.1f);
		Assert.Equal (main.puntaje, peor.puntajeMax);
		Assert.False (peor.confeti.activado);
		Assert.Equal (main.puntaje, Juego (0.1f).puntajeMax);
		
		// An unreadable save file must leave the best score at zero instead of failing.
		File.WriteAllText (Application.persistentDataPath + "/savedGames.gd", "{roto");
		Assert.Equal (0, Juego (0.1f).puntajeMax);
	}
	
	[Fact]
	public void ConfetiCaeAleteandoYDesaparece () {
		Juego (0f).confeti.activado = true;
		Program.Correr (3f);
		var piezas = Program.Todos<Confeti> ();
		Assert.All (piezas, p => Assert.InRange (p.transform.position.x, -6f, 5f));
		var pieza = piezas[^1].transform;
		// Select is lazy: Distinct().Count() enumerates it once, which runs the 12 frames. A
		// piece's x scale must take exactly two values in that time.
		var escalas = Enumerable.Range (0, 12).Select (i => { SceneManager.Frame (0.02f); return pieza.localScale.x; });
		Assert.Equal (2, escalas.Distinct ().Count ());
		Program.Correr (1.5f);
		Assert.DoesNotContain (piezas[^1], Program.Todos<Confeti> ());
		Assert.All (Program.Todos<Confeti> (), p => Assert.True (p.transform.position.y > -4.5f));
	}
	
	[Fact]
	public void CompartirLlevaCadaCampoEscapadoYElPuntaje () {
		Juego (0.52f);
		Program.Buscar<Interactuable> ().Activar ();
		var fb = Program.Buscar<FacebookManager> ();
		fb.Compartir ();
		// The text after the first "OpenURL: " is the share URL, and ParseQueryString decodes its
		// query, so equality shows that each field survived escaping.
		var campos = HttpUtility.ParseQueryString (new Uri (salida.ToString ().Split ("OpenURL: ")[1].Trim ()).Query);
		Assert.Equal (new[] { fb.link, fb.nombre, fb.subtitulo, fb.picture, fb.redirect },
			new[] { "link", "name", "caption", "picture", "redirect_uri" }.Select (k => campos[k]));
		// The single tap gives a score of 1.
		Assert.StartsWith ("Conseguí recaudar 1 puntos", campos["description"]);
	}
	
	WebCommunication Publicar (string url) {
		Juego (0.1f);
		var web = Program.Buscar<WebCommunication> ();
		web.m_publishUrl = url;
		GUI.pressed = "Post sth to my wall!";
		// Waits up to 250 frames for the publish to finish, whether it succeeds or fails.
		Program.Esperar (() => salida.ToString ().Contains ("FaceBook Publish"));
		return web;
	}
	
	[Fact]
	public void PerfilMuestraNombreYFotoYPublicaEnElMuro () {
		var servidor = new SocialServer (AppContext.BaseDirectory);
		var web = Publicar (servidor.url + "publishtowall.php");
		// The server prints the decoded form before "FaceBook Publish" is written, and the line
		// break between them checks that order.
		Assert.Contains ("publishtowall.php: description=PLACE DESCRIPTION HERE&msg=PLACE MESSAGE HERE\nFaceBook Publish", salida.ToString ());
		web.SetFacebookProfileName ("Ana");
		web.SetFacebookProfilePhoto (servidor.url + "foto.png");
		Program.Esperar (() => web.m_guiTexture.texture != null);
		Assert.Equal ("Ana", web.m_guiText.text);
		Assert.Equal (new Rect (0, 0, 128, 64), web.m_guiTexture.pixelInset);
	}
	
	[Fact]
	public void PublicacionFallidaRegistraElError () {
		// Nothing listens on port 1 of the loopback address, so the post fails, and the error must
		// be printed before "FaceBook Publish".
		Publicar ("http://127.0.0.1:1/");
		Assert.Matches ("refused.*\nFaceBook Publish", salida.ToString ());
	}
}

/*
 * Opens a Facebook feed dialog in the browser, passing the share fields set in the Inspector as
 * escaped query parameters.
 */
using UnityEngine;
		
		public class FacebookManager : MonoBehaviour{
		
		// Variables a setear
		
		public string link;
		public string nombre;
		public string subtitulo;
		public string descripcion;
		public string picture;
		public string redirect;
	
		// Others
		private string fbAppId = "YOUR_FACEBOOK_APP_ID";
		private string fbAppUrl = "http://www.facebook.com/dialog/feed";
		
			
		public void Compartir(){
			ShareToFacebook (link, nombre, subtitulo, descripcion , picture, redirect);
		}
	
		private void ShareToFacebook(string linkParameter, string nameParameter, string captionParameter, string desciptionParameter, string pictureParameter, string redirectParameter){
			Application.OpenURL(fbAppUrl + 
			                    "?app_id=" + fbAppId +
			                    "&link=" + WWW.EscapeURL(linkParameter) +
			                    "&name=" + WWW.EscapeURL(nameParameter) +
			                    "&caption=" + WWW.EscapeURL(captionParameter) +
			                    "&description=" + WWW.EscapeURL ("Conseguí recaudar " + ScMain.scMain.textoPuntaje.text + " puntos para la teletón. ¡Anímate y supera mi puntuación!") +
			                    "&picture=" + WWW.EscapeURL(pictureParameter) +
			                    "&redirect_uri=" + WWW.EscapeURL(redirectParameter));
		}
	}

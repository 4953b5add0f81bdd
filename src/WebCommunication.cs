using UnityEngine;
using System.Collections;

[System.Serializable]
public class WebCommunication : MonoBehaviour 
{
    public GUITexture m_guiTexture;
    public GUIText m_guiText;
    public string m_publishUrl = "http://social-demo.example/facebook/unity3dexample/publishtowall.php";

	// Use this for initialization
	public void Start () 
    {
        // Name and photo arrive later through host calls to the methods below.
        Application.ExternalCall( "RequestFacebookProfile" ); //calling a function in javascript. This function causes javascript to request data from sdk. The sdk returns profile photo url and friend list in javascript, and we can request these information in Unity like below.

	}

	public void SetFacebookProfileName(string a_username) //where "SetFacebookProfileName" is the method to call after javscript flow is executed.
    {
        m_guiText.text = a_username;
    }

    public void SetFacebookProfilePhoto(string a_photoUrl)    //same as above
    {
        StartCoroutine( LoadFacebookProfilePhoto( a_photoUrl ) );
    }

    IEnumerator LoadFacebookProfilePhoto(string a_photoUrl)
    {
        WWW www = new WWW( a_photoUrl );
        yield return www;

        if( www.error != null )
            Debug.Log( www.error );
        else
        {
            Texture2D newTextureFromWeb = www.texture;
            m_guiTexture.texture = newTextureFromWeb;
            // Sizes the inset to the downloaded image, so a 128x64 photo draws 128 by 64 pixels
            // from the texture's anchor.
            m_guiTexture.pixelInset = new Rect( 0, 0, newTextureFromWeb.width, newTextureFromWeb.height );
        }
    }

    public void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width*0.5f - 64,Screen.height*0.5f,128,24), "Post sth to my wall!"))
        {
            StartCoroutine(PublishToWall());
          Debug.Log("GGFDSFGH");
        }
    }

    public IEnumerator PublishToWall()
    {

        var form = new WWWForm();
        form.AddField("description", "PLACE DESCRIPTION HERE");
        form.AddField("msg", "PLACE MESSAGE HERE");
        var www = new WWW(m_publishUrl, form);
         yield return www;
        // The finish message is logged even when the request failed.
        if( www.error != null )
            Debug.Log( www.error );

        Debug.Log("FaceBook Publish");
    }
	
}

using UnityEngine;
using System.Collections;

//Universal class for loading images from network and static reserources (local files or images stored in Unity resources folder)
public class PictureLoader : MonoBehaviour
{
    /// <summary>
    /// Singleton; created on first use as a new GameObject if none exists yet.
    /// </summary>
    private static PictureLoader instance;

    //Device instance object in scene. Creates if there are not any instance yet
    public static PictureLoader Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject p = new GameObject("PictureLoader");
                instance = p.AddComponent<PictureLoader>();
            }
            return instance;
        }
    }

    //Load texture from url
    public void LoadTexture(string url, Texture texture)
    {
        this.StartCoroutine(Load(url, texture));
    }

    //Load avatar to sprite with different default avatar texture in case of some network errors
    public void LoadAvatarToSprite(string url, SimpleSprite sprite, Texture defaultAvatar)
    {
        this.StartCoroutine(LoadAvatar(url, sprite, defaultAvatar));
    }

    //Load texture to sprite object
    public void LoadTextureToSprite(string url, SimpleSprite sprite)
    {
        this.StartCoroutine(LoadToSprite(url, sprite));
    }

    IEnumerator Load(string url, Texture texture)
    {  
	    WWW www  = new WWW(url);
        yield return www;
        // The download is decoded into the caller's texture itself.
        www.LoadImageIntoTexture((Texture2D)texture);
        www.Dispose();
    }

    //Main Coroutine for loading and initialize sprite from url
    IEnumerator LoadToSprite(string url, SimpleSprite sprite)
    {
        // An empty url skips the request and leaves the sprite unchanged.
        if (url != string.Empty)
        {
            WWW www = new WWW(url);
            yield return www;

            // Each read of www.texture makes a new texture, so it is read once; a failed request
            // leaves the sprite unchanged.
            if (www.error == null)
            {
                Texture2D texture = www.texture;
                sprite.SetTexture(texture);
                sprite.Setup(sprite.width, sprite.height, new Vector2(0, texture.height), new Vector2(texture.width, texture.height));
                sprite.InitUVs();
            }
            www.Dispose();
        }
        else
        {
           yield return null;
        }
    }

    IEnumerator LoadAvatar(string url, SimpleSprite sprite, Texture defaultAvatar)
    {
        WWW www = new WWW(url);
        yield return www;
        // On any network error the given default avatar is shown instead.
        if (www.error == null)
        {
            // Each read of www.texture makes a new texture, so it is read once.
            Texture2D texture = www.texture;
            sprite.SetTexture(texture);
            // A successful download sizes the sprite to the image; the fallback keeps the sprite's
            // current size.
            sprite.Setup(texture.width, texture.height, new Vector2(0, texture.height),
                new Vector2(texture.width, texture.height));
        }
        else
        {
            // The cast throws if defaultAvatar is not a Texture2D.
            sprite.SetTexture((Texture2D) defaultAvatar);
            sprite.Setup(sprite.width, sprite.height, new Vector2(0, defaultAvatar.height),
                new Vector2(defaultAvatar.width, defaultAvatar.height));
        }
        sprite.InitUVs();
        www.Dispose();
    }
}

/*
 * Replaces its UITexture's texture with the HD or SD resource according to
 * SHUtility.isHdSupported(), and unloads the previous texture when it differs. UIStretch is turned
 * off during the swap and back on afterwards.
 */
using UnityEngine;

public class SHTextureControl : MonoBehaviour
{
    UITexture m_texture;
    UIStretch m_strechScript;
    public string sdTextureName = "Backgrounds/SD/bg";
    public string hdTextureName = "Backgrounds/HD/bg";

	// Use this for initialization
	void Start ()
	{
        m_strechScript = GetComponent<UIStretch>();
        if (null != m_strechScript) {
            m_strechScript.enabled =  false;
        }

        m_texture = GetComponent<UITexture>();
        Texture backupTexture = m_texture.mainTexture;

        if (SHUtility.isHdSupported())
        {
            m_texture.mainTexture = Resources.Load(hdTextureName, typeof(Texture2D)) as Texture2D;
        }
        else
        {
            m_texture.mainTexture = Resources.Load(sdTextureName, typeof(Texture2D)) as Texture2D;
        }

        // The old asset is unloaded only when a different one took its place, so reloading the
        // same texture keeps it.
        if (m_texture.mainTexture != backupTexture) {
            Resources.UnloadAsset(backupTexture);
        }

        if (null != m_strechScript) {
            m_strechScript.enabled = true;    
        }
	}
}

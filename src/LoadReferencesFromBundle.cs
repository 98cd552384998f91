/*
 * At Awake, loads each listed asset bundle in order, assigns its main asset as the texture of the
 * paired material, and then loads the scene LevelToLoad. On iPhone the bundles are read from the
 * parent of the data folder; elsewhere they come from a Bundles folder inside the data path. An
 * entry with the same name as the one just before it reuses that texture instead of reading the
 * bundle again.
 */
using UnityEngine;
using System.Collections;

public class LoadReferencesFromBundle : MonoBehaviour {
    public string LevelToLoad;

    [System.Serializable]
    public class TextureBundle
    {
        public string Name;
        public Material Reference;
    }

    private string LastName = string.Empty;
    private Material LastMaterial;
    private AssetBundle bundle;
    public TextureBundle[] TextureBundles;
	// Use this for initialization
	void Awake () {
        StartCoroutine("LoadTextures");
	}

    IEnumerator LoadTextures()
    {
        for (int i = 0; i < TextureBundles.Length; i++)
        {
            // Only the immediately previous entry is compared. A, A, B reads bundle A once and
            // then B, while A, B, A reads bundle A twice.
            if (TextureBundles[i].Name != LastName)
            {
                WWW www;
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Debug.Log("LOAD TEXTURE");
                    // Version 1 is passed as the cache version for every bundle.
                    www  = WWW.LoadFromCacheOrDownload("file://" + GetiPhoneDocumentsPath() + "/" + TextureBundles[i].Name + ".unity3d", 1);
                }
                else
                {
                    www = WWW.LoadFromCacheOrDownload("file://" + Application.dataPath + "/Bundles/" + TextureBundles[i].Name + ".unity3d", 1);
                }
                // Yielding the WWW suspends the coroutine until the file has loaded.
                yield return www;

                bundle = www.assetBundle;

                TextureBundles[i].Reference.mainTexture = (Texture)bundle.mainAsset;
                // The material keeps the texture; the bundle is freed so it loads again next time.
                bundle.Unload(false);
                www.Dispose();

                LastName = TextureBundles[i].Name;
                LastMaterial = TextureBundles[i].Reference;
            }
            else
            {
                TextureBundles[i].Reference.mainTexture = LastMaterial.mainTexture;
            }
            
        }
        // The cached fields are cleared before the scene changes.
        LastName = string.Empty;
        LastMaterial = null;
        bundle = null;
        Application.LoadLevel(LevelToLoad);
    }

    public static string GetiPhoneDocumentsPath()
    {
        // Drops the last five characters, so a data path ending in "/Data" loses that folder. A
        // path shorter than five characters makes Substring throw.
        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        return path;
    }

}

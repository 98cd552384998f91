/*
 * Holds collectible points and reward unlocks in PlayerPrefs, separately for each user. Each
 * PointCollector shows as already collected if its key is 1. Otherwise, its first trigger contact
 * while a PointSystem is known adds a point, stores the key and spawns effects. PointSystem keeps
 * the user's running total. After each gain, it unlocks every reward whose price has been reached
 * and whose key is absent, and shows a popup with the reward's text. Every stored key is also
 * registered through GameSaveSystem.AddSavedKey.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LangText
{
    /// <summary>
    /// Indexed by the language number read in PointSystem.Start, so each array needs an entry for
    /// every language in use.
    /// </summary>
    public string[] Lang;
}

public class PointCollector : MonoBehaviour
{
    public PointSystem PSystem;
    public PackedSprite Sprite;
    public GameObject Humo;
    public GameObject Simbolo;
    public AudioClip Audio;
    private bool Actived;
    private string ActiveKey;

    void Start()
    {

        // A 'b' or 'c' at index 4 of the scene name shifts the level number in the key by -2
        // or -3. Scene index 7 with 'b' reads "<user><name>5Active".
        int LevelOffset;
        if (Application.loadedLevelName.Length > 4 && Application.loadedLevelName[4] == 'b')
        {
            LevelOffset = -2;
        }

        else if (Application.loadedLevelName.Length > 4 && Application.loadedLevelName[4] == 'c')
        {
            LevelOffset = -3;
        }
        else
        {
            LevelOffset = 0;
        }


        // For example, user "U", object "Gem", level 3 with offset 0 gives the key "UGem3Active".
        ActiveKey = GameSaveSystem.GetCurrentUser() + gameObject.name + (Application.loadedLevel + LevelOffset) + "Active";
        // GetInt returns 0 for a missing key, so a collector with no saved key starts uncollected.
        if (PlayerPrefs.GetInt(ActiveKey) == 1)
        {
            Sprite.PlayAnim(0);
            Actived = true;
        }
        else
        {
            Sprite.PlayAnim(1);
            GameObject Clippox = GameObject.Find("Clippox");
            if (Clippox)
            {
                PSystem = Clippox.GetComponent<PointSystem>();
            }
            Actived = false;
        }
    }

    void Update()
    {
        // Polls for the character every frame until it is found. Until then, OnTriggerEnter
        // ignores every contact.
        if (PSystem == null)
        {
            GameObject Clippox = GameObject.Find("Clippox");
            if (Clippox)
            {
                PSystem = Clippox.GetComponent<PointSystem>();
            }
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (PSystem != null)
        {
            if (Actived == false)
            {
                // The flag is set first, so repeated trigger contacts cannot add more than one
                // point.
                Actived = true;
                PSystem.CollectPoints(1);
                PlayerPrefs.SetInt(ActiveKey, 1);
                GameSaveSystem.AddSavedKey(ActiveKey);
                Sprite.PlayAnim(0);
                // Spawns the smoke 1 unit lower on z than this object, and the symbol 2.5 units
                // higher and 5 units lower on z.
                Instantiate(Humo, new Vector3(transform.position.x, transform.position.y, transform.position.z - 1), Quaternion.identity);
                Instantiate(Simbolo, new Vector3(transform.position.x - 0.1f, transform.position.y + 2.5f, transform.position.z - 5.0f), Quaternion.identity);

                UPSound.PlayOneShot(Audio, 0.8f);
                
            }
        }
    }
}
public class PointSystem : MonoBehaviour
{
    ArrayList Rewards;
    private int Points;
    public GameObject BonusUnlocker;

    public LangText[] Texts;

    int Idioma;
    

    void Start()
    {
        //Idioma 0 --> Inglés
        Idioma = PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser() + "Language");

        //Rewards are acumulatives
        Rewards = new ArrayList();
        //HERE ADD REWARDS
        
        Rewards.Add(new Reward("RewardMHielo",Texts[0].Lang[Idioma],8)); //Juega en modo fácil
        // Texts needs at least three entries, each with an entry at index Idioma.
        Rewards.Add(new Reward("RewardVida",Texts[1].Lang[Idioma],15)); //Accede a una vida extra secreta
        Rewards.Add(new Reward("BonusImage5",Texts[2].Lang[Idioma],30)); //Desbloquea 20 imágenes
        // A user with no saved total starts at 0.
        Points = PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser() + "Points");  
    }

    void Update()
    {

    }

    public void CollectPoints(int PointsToAdd)
    {
        Points += PointsToAdd;
        PlayerPrefs.SetInt(GameSaveSystem.GetCurrentUser() + "Points", Points);
        GameSaveSystem.AddSavedKey(GameSaveSystem.GetCurrentUser() + "Points");

        foreach (Reward reward in Rewards)
        {
            // Every reward is checked on each gain, so more than one can unlock at once. For
            // example, a total going from 14 to 15 unlocks RewardVida, and RewardMHielo too if its
            // key is still absent.
            if (Points >= reward.Price && !reward.IsUnlocked())
            {
                reward.Unlock();
                // The "as" cast yields null if the copy is not a GameObject, and in that case no
                // text is sent.
                GameObject popup = Instantiate(BonusUnlocker) as GameObject;
                if (popup != null)
                {
                    popup.SendMessage("SetText", reward.Text);
                }
               
            }
        }


    }
}

public class Reward
{
    public string Type;
    public string Text;
    public int Price;
    
    public Reward(string Type, string Text, int Price)
    {
        this.Type = Type;
        this.Text = Text;
        this.Price = Price;
    }

    public bool IsUnlocked()
    {
        // A reward counts as unlocked when its key exists at all, whatever value it holds.
        return (PlayerPrefs.HasKey(GameSaveSystem.GetCurrentUser() + Type));
    }
    
    public void Unlock()
    {
        PlayerPrefs.SetInt(GameSaveSystem.GetCurrentUser() + Type, 1);
        GameSaveSystem.AddSavedKey(GameSaveSystem.GetCurrentUser() + Type);
    }
}

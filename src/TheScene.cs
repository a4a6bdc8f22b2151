using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Singleton kept across scene loads. A loaded scene places the player and undoes what
/// TransferCollider did.
/// </summary>
public class TheScene : MonoBehaviour
{
    public static TheScene instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // Only the first instance subscribes, so SceneLoaded runs once per load.
            SceneManager.sceneLoaded += SceneLoaded;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    public void ChangeSceneInt(int sceneIndex)
    {
        SceneManager.LoadScene(sceneIndex);
    }

    public int GetSceneIndex()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }

    private void SceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Player player = Player.instance;
        // Needs a Player.instance with a Collider2D and a Rigidbody2D, or it throws on every load.
        player.transform.position = player.rightPostion;
        player.GetComponent<Collider2D>().enabled = true;
        Rigidbody2D rb2 = player.GetComponent<Rigidbody2D>();
        rb2.gravityScale = 1;
        rb2.velocity = Vector2.zero;
        player.canMove = true;
    }
}

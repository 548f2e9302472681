using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{

    public GameObject generator;
    private Generator _Gen;

    public TextMeshProUGUI cockRoachCounter;
    private int deadRoaches = 0;

    public Button button;

    public GameObject gs;
    private SpriteRenderer gameOverScreen;

    AudioSource _as;
    AudioSource _bugsAS;

    // Start is called before the first frame update
    void Start()
    {
        _Gen = generator.GetComponent<Generator>();
        gameOverScreen = gs.GetComponent<SpriteRenderer>();
        cockRoachCounter.text = "Dead Cockroaches :" + deadRoaches;
        _as = gameObject.GetComponent<AudioSource>();
        _as.Play();
    }

    public void DmgGenerator(float dmg)
    {
        _Gen.TakeDMG(dmg);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape goes back to the first scene in the build order.
            // Time scale carries over between scenes, so it is restored first, as in loadScene.
            Time.timeScale = 1f;
            SceneManager.LoadScene(0);
        }
    }

    public void deadEnemy(AudioSource source)
    {
        deadRoaches += 1;
        cockRoachCounter.text = "Dead Cockroaches :" + deadRoaches;

        // Only the clip is played, on the controller's own source, so the sound still plays after
        // the enemy is destroyed.
        _as.PlayOneShot(source.clip);
    }


    public void GameOver()
    {
        _as.Pause();
        Color tmp = gameOverScreen.color;
        tmp.a = 1f;
        gameOverScreen.color = tmp; 
        button.gameObject.SetActive(true);
        // Near-zero rather than zero, so the game stays effectively frozen while time still
        // advances.
        Time.timeScale = 0.0001f;
    }

    public void loadScene()
    {
        // Time scale carries over between scenes, so it has to be restored before reloading.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Main");
    }
}

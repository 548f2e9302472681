using UnityEngine;
using TMPro;
public class BuildManager : MonoBehaviour
{
    public static BuildManager instance;
    public TextMeshProUGUI text;

    public int pylonInventory = 5;

    int maxPylonInventory = 5;
    public int scrapToBuildPylon = 10;
    int scrapAmt = 0;

    void Awake()
    {
        // Runs before the instance check, so a second build manager still writes its own label
        // before bailing out.
        text.text = "Pylons Available: " + pylonInventory;
        // Only the first build manager becomes the shared instance; later ones stay in the scene
        // but are never reached through it.
        if (instance != null)
        {
            Debug.Log("Error, more than one build manager in scene");
            return;
        }
        instance = this;
        

    }

    // Start is called before the first frame update
    void Start()
    {
        turretToBuild = standardTurretPrefab;
    }

    private void Update()
    {
        text.text = "Pylons Available: " + pylonInventory;
    }

    public GameObject standardTurretPrefab;

    GameObject turretToBuild;
    public GameObject getTurretToBuild()
    {
        // Stock is the only gate: a turret is handed out whenever pylons remain, whatever the
        // scrap total.
        if (pylonInventory > 0)
        {
            pylonInventory--;
            // Scrap can go negative here, since building never checks it.
            scrapAmt -= scrapToBuildPylon;
            return turretToBuild;
        }
        
        return null;
    }

    public void CollectPickup(int scrap)
    {

        // A pickup only counts while the stock is below its cap of 5.
        if (pylonInventory < maxPylonInventory)
        {
            scrapAmt += scrap;
            
            // Building takes 10 scrap off as well, so a pylon comes back each time the scrap passes
            // a multiple of 10: after one build, 10 scrap gives 1 pylon and 23 gives 2.
            pylonInventory += Mathf.FloorToInt((float)scrapAmt / scrapToBuildPylon) - Mathf.FloorToInt((float)(scrapAmt - scrap) / scrapToBuildPylon);
        }
    }
}

/*
 * A build slot that turns blue under the mouse and restores its colour on exit. When clicked while
 * empty, it asks BuildManager for a turret and places one, keeping the reference so it builds only
 * once.
 */
using UnityEngine;

public class Node : MonoBehaviour
{
    private Renderer ren;
    private Color baseColor;

    GameObject turret;

    void Start()
    {
        ren = gameObject.GetComponent<Renderer>();
        baseColor = ren.material.color;
    }

    private void OnMouseEnter()
    {
        ren.material.color=Color.blue;
    }

    void OnMouseDown()
    {
        GameObject toBuild;

        if(turret != null)
        {
            Debug.Log("Already built");
            return;
        }


        if((toBuild = BuildManager.instance.getTurretToBuild()) != null)
            turret = Instantiate(toBuild, transform.position - Vector3.forward - Vector3.up * 0.5f, transform.rotation);

    }

    private void OnMouseExit()
    {
        ren.material.color = baseColor;
    }

}

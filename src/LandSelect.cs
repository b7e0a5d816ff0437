/*
 * Hovering spins the object and fades red from its material color, and leaving tweens the color
 * back to white. Clicking scales it up with a bounce and loads the "Main" scene asynchronously.
 */
using UnityEngine;
using DG.Tweening;

public class LandSelect : MonoBehaviour {

    private Material thisMat;
    public float speed = 20.0f;
	
	void Start () {
        thisMat = GetComponent<Renderer>().material;
	}
	
	void Update () {
	
	}

    private void OnMouseOver()
    {
        thisMat.color -= new Color(0.1f, 0.0f, 0.0f) * Time.deltaTime;
        transform.Rotate(Vector3.up, Time.deltaTime * speed);
    }

    private void OnMouseDown()
    {
        speed = 60;
        transform.DOScale(Vector3.one * 5.0f, 0.3f).SetEase(Ease.InOutBounce);
	    Application.LoadLevelAsync("Main");
    }

    private void OnMouseExit()
    {
        thisMat.DOColor(Color.white, 0.3f);
    }
}

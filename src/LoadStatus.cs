using UnityEngine;
using TMPro;

public class LoadStatus : MonoBehaviour
{
    public int number;
    public xLoadGame mother2;
    public xSaveGame mother3;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Forwards the slot number to whichever of the load or save screens is assigned. If both are
    /// set, both receive it.
    /// </summary>
    public void click_point()
    {
		Debug.Log("--hit--");
		if(mother2 != null) mother2.click_point(number);
		if (mother3 != null) mother3.click_point(number);
    }
}

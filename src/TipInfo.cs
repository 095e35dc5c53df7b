/*
 * Shows a random entry from tips on the label at Start and again whenever the object is
 * re-enabled.
 */
using UnityEngine;

public class TipInfo : MonoBehaviour
{
    public UILabel tipLabel;
    public string[] tips;

	void Start () 
    {
        randomTips();
    }

    void OnEnable()
    {
        randomTips();
    }

    private void randomTips()
    {
        tipLabel.text = tips[Random.Range(0, tips.Length)];
    }
}

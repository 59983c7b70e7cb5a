/*
 * When a collider tagged Player enters the trigger, shows the Text object, hides this coin and
 * adds 20 to the saved TotalCash value.
 */
using UnityEngine;

public class CoinCollector : MonoBehaviour
{
    public GameObject Text;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            Text.SetActive(true);
            gameObject.SetActive(false);
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + 20);
        }
    }
}

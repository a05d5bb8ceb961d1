/*
 * Test scene that wires two buttons, found by name, to report a score and to open the rank page;
 * Escape returns to MainScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DuRankTest : MonoBehaviour {

    private int mScore = 100;

    void Start()
    {
        Debug.Log("#####Start");
        GameObject.Find("Report Score Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            Debug.Log("Report Score Button Clicked");
            // The post-increment sends the current score and then raises it, so the first click
            // reports 100 and the next 101.
            DAP.DuRank.ReportData("userName", mScore++);
        });

        GameObject.Find("Rank Page Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            Debug.Log("Rank Page Button Clicked");
            DAP.DuRank.GoToRankPage();
        });
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("MainScene");
        }
    }
} 

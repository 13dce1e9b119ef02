/*
 * On press, it goes to the scene before the current one; only GameOver is mapped (back to Start),
 * so a press in any other scene does nothing.
 */
using AssemblyCSharp;
using UnityEngine;

public class BackButtonController : BaseMonoBehaviour
{
	void OnMouseDown()
    {
        this.GoToPreviousScene();
    }
    
    private void GoToPreviousScene()
    {
        string currentSceneName = GlobalData.CurrentSceneName;
        Debug.Log(currentSceneName);

        switch (currentSceneName)
        {
            case "GameOver":
                ChangeLevel("Start");
                break;
        }
    }
}

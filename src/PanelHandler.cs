/*
 * Swaps UI panels and moves a camera between named viewpoints using HOTween. Start records where
 * the current panel sits as the shown slot and where the next panel waits as the ready slot.
 * ShowPanel slides the incoming panel in, sends the outgoing one down, off to the side and back to
 * the ready slot. MoveCamera finds CameraTravel points by their recorded names.
 */
using UnityEngine;
using Holoville.HOTween;

public class PanelHandler : MonoBehaviour {

    public GameObject currentPanel;
    public GameObject newPanel;

    
    public Vector3 hidePos;
    public Vector3 raedyPos;
    public Vector3 showedPos;

    private bool goToNext = false;

    public Transform myCamera;
    public CameraTravel[] myCameraPoints;


    public void Start ()
    {
        showedPos = currentPanel.transform.localPosition;
        raedyPos = newPanel.transform.localPosition;
    }

    public void Update()
    {

    }

    public void MoveCamera(string name)
    {
        // Every point whose name matches is tweened to, over 2 s; an unknown name moves nothing.
        foreach (CameraTravel item in myCameraPoints)
        {
            if (item.myName == name)
            {
                HOTween.To(myCamera, 2, "position", item.pos);
                HOTween.To(myCamera, 2, "rotation", item.rot);
                
                
            }
        }
            
    }


    public void ShowPanel(GameObject panel)
    {
        
        newPanel = panel;
        // The panel is activated before tweening so it is visible while it slides in.
        panel.active = true;

        HOTween.To(newPanel.transform, 1, "localPosition", showedPos);

        var sequence = new Sequence();
        // The outgoing panel drops to the hide height in 0.5 s, jumps to x -2000, rises to the
        // ready height, then slides to the ready slot, 1.2 s in all.
        sequence.Append(HOTween.To(currentPanel.transform, 0.5f, "localPosition", new Vector3(currentPanel.transform.localPosition.x, hidePos.y, 0)));
        sequence.Append(HOTween.To(currentPanel.transform, 0.1f, "localPosition", new Vector3(-2000, hidePos.y, 0)));
        sequence.Append(HOTween.To(currentPanel.transform, 0.1f, "localPosition", new Vector3(-2000, raedyPos.y, 0)));
        sequence.Append(HOTween.To(currentPanel.transform, 0.5f, "localPosition", raedyPos));

        sequence.Play();

        // The sequence already holds the old transform, so reassigning here does not disturb it.
        currentPanel = panel;

    }

    
	void  MovePanels ()
	{
	    // The new panel moves at most one unit per call; when the current panel equals hidePos,
	    // goToNext starts its return, and reaching raedyPos clears the flag and cancels the
	    // repeating call.
	    newPanel.transform.position = Vector3.MoveTowards(newPanel.transform.position, showedPos, 1);
		currentPanel.transform.position = Vector3.MoveTowards(currentPanel.transform.position, hidePos, 0);

        if (currentPanel.transform.position == hidePos)
        {
            goToNext = true;
        }
		
		if (goToNext)
		{
			currentPanel.transform.position = Vector3.MoveTowards(currentPanel.transform.position, raedyPos, 0);

            if (currentPanel.transform.position == raedyPos)
            {
                goToNext = false;

			    CancelInvoke("MovePanels");
            }
		} 
		

		
	}
}

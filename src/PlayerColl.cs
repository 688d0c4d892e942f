/// <summary>
/// Handles the player's trigger contacts by tag. Mines and pipes cost score through ScoreManager
/// and spawn a reaction text unless shield is set, and are destroyed either way; gems add score;
/// slowTime boxes and EventController objects are passed to TimeManager and levelManager. MakeText
/// spawns the text prefab and stores its text objects in tmpObj and tmpChild, which SetRot and
/// SetText then use.
/// </summary>
[System.Serializable]
public class PlayerColl : UnityEngine.MonoBehaviour
{
	public ScoreManager myManager;
	public UnityEngine.GameObject BadText;
	public UnityEngine.GameObject GoodText;
	private UnityEngine.GameObject tmpChild;
	private UnityEngine.GameObject tmpObj;
	private int r;
	public levelManager myLevelManager;
	private int EventToggle;
	public bool shield;
	public TimeManager myTimeManager;
	public virtual void  OnTriggerEnter(UnityEngine.Collider other)
	{
		string otherTag = other.tag;
		if (otherTag == "mine1")
		{
			if (!shield)
			{
				myManager.Bad(2);
				myTimeManager.Bad();
				MakeText(0, other);
			}
			UnityEngine.Object.Destroy(other.gameObject);
		}
		else if (otherTag == "pipe")
		{
			if (!shield)
			{
				myManager.Bad(2);
				MakeText(0, other);
			}
			UnityEngine.Object.Destroy(other.gameObject);
		}
		else if (otherTag == "bigMine")
		{
			if (!shield)
			{
				myManager.Bad(4);
				MakeText(0, other);
			}
			UnityEngine.Object.Destroy(other.gameObject);
		}
		else if (otherTag == "gem1")
		{
			myManager.Good(1);
			MakeText(1, other);
			UnityEngine.Object.Destroy(other.gameObject);
		}
		else if (otherTag == "slowTime")
		{
			// A slowTime box is not destroyed and only acts when TimeManager reports no recent
			// slowdown.
			if (!myTimeManager.RecenlySlowed)
			{
				myTimeManager.SlowBox();
			}
		}
		else if (otherTag == "EventController")
		{
			levelInfo mylevel = (levelInfo) other.gameObject.GetComponent(typeof(levelInfo));
			if (mylevel.startOfEvent)
			{
				myLevelManager.EnteringEvent(mylevel.levelName);
			}
			else
			{
				myLevelManager.ExitEvent(mylevel.levelName);
			}
			UnityEngine.Object.Destroy(other.gameObject);
		}
	}
	
	public virtual void  MakeText(int textKind, UnityEngine.Collider other)
	{
		if (textKind == 0)
		{
			tmpObj = UnityEngine.Object.Instantiate(this.BadText, other.transform.position, this.transform.rotation) as UnityEngine.GameObject;
		}
		else if (textKind == 1)
		{
			tmpObj = UnityEngine.Object.Instantiate(this.GoodText, other.transform.position, this.transform.rotation) as UnityEngine.GameObject;
		}
		UnityEngine.Transform child;
		UnityEngine.Transform grandchild;
		// For each child not named MineEffect, tmpChild becomes its last child and tmpObj the
		// child itself, so the last such child wins; for a textKind other than 0 or 1, tmpObj
		// keeps its earlier value.
		System.Collections.IEnumerator enumerator = tmpObj.transform.GetEnumerator();
		while (enumerator.MoveNext())
		{
			child = (UnityEngine.Transform) enumerator.Current;
			if (child.name != "MineEffect")
			{
				System.Collections.IEnumerator enumerator2 = child.GetEnumerator();
				while (enumerator2.MoveNext())
				{
					grandchild = (UnityEngine.Transform) enumerator2.Current;
					tmpChild = grandchild.gameObject;
				}
				tmpObj = child.gameObject;
			}
		}
		// Integer Range excludes 30, so r runs from -30 to 29; the signed value tilts the text and
		// the absolute value picks the string, e.g. -17 tilts by -17 and picks 17 % 5 = 2.
		r = UnityEngine.Random.Range(-30, 30);
		SetRot(r);
		if (r < 0)
		{
			r *= -1;
		}
		if (textKind == 0)
		{
			BadString(r);
		}
		else if (textKind == 1)
		{
			GoodString(r);
		}
	}
	
	public virtual string BadString(int random)
	{
		// Picks by the field r, which MakeText has just made non-negative, so pick is 0 to 4; the
		// return value is always null.
		int pick = r % 5;
		if (pick == 0)
		{
			SetText("NOOO!");
		}
		else if (pick == 1)
		{
			SetText("Aggh");
		}
		else if (pick == 2)
		{
			SetText("Meh");
		}
		else if (pick == 3)
		{
			SetText("OOOPS");
		}
		else if (pick == 4)
		{
			SetText("BOOOM!");
		}
		return null;
	}
	
	public virtual string GoodString(int random)
	{
		int pick = r % 5;
		if (pick == 0)
		{
			SetText("Refill!");
		}
		else if (pick == 1)
		{
			SetText("Race Go On!");
		}
		else if (pick == 2)
		{
			SetText("Like It");
		}
		else if (pick == 3)
		{
			SetText("MOOOOORE");
		}
		else if (pick == 4)
		{
			SetText("That's right!");
		}
		return null;
	}
	
	/// <summary>
	/// Both tmpObj and tmpChild need a TextMesh; MakeText sets them just before.
	/// </summary>
	public virtual void  SetText(string myText)
	{
		((UnityEngine.TextMesh) tmpObj.GetComponent(typeof(UnityEngine.TextMesh))).text = myText;
		((UnityEngine.TextMesh) tmpChild.GetComponent(typeof(UnityEngine.TextMesh))).text = myText;
	}
	
	public virtual void  SetRot(int myRot)
	{
		UnityEngine.Vector3 rotation = tmpObj.transform.localEulerAngles;
		rotation.y = myRot;
		tmpObj.transform.localEulerAngles = rotation;
	}
}

/*
 * Tutorial steps indexed 0 to 34 that must be finished in order. Each step only shows when it is
 * not complete and the step before it is. Hide marks a step complete in GameStatic.Tutorials,
 * saves, and removes its overlay. Step 2 shows no overlay: it runs its action and completes at
 * once.
 */
using System;
using UnityEngine;

public class Tutorials
{
	private BaseTutorial[] _tutorials;

	public Tutorials()
	{
		// Each entry's position matches its index, so GetTutorial(n) returns step n, and any n
		// outside 0–34 throws.
		this._tutorials = new BaseTutorial[]
		{
			new BaseTutorial(0),
			new BaseTutorial(1),
			new BaseTutorial(2),
			new BaseTutorial(3),
			new BaseTutorial(4),
			new BaseTutorial(5),
			new BaseTutorial(6),
			new BaseTutorial(7),
			new BaseTutorial(8),
			new BaseTutorial(9),
			new BaseTutorial(10),
			new BaseTutorial(11),
			new BaseTutorial(12),
			new BaseTutorial(13),
			new BaseTutorial(14),
			new BaseTutorial(15),
			new BaseTutorial(16),
			new BaseTutorial(17),
			new BaseTutorial(18),
			new BaseTutorial(19),
			new BaseTutorial(20),
			new BaseTutorial(21),
			new BaseTutorial(22),
			new BaseTutorial(23),
			new BaseTutorial(24),
			new BaseTutorial(25),
			new BaseTutorial(26),
			new BaseTutorial(27),
			new BaseTutorial(28),
			new BaseTutorial(29),
			new BaseTutorial(30),
			new BaseTutorial(31),
			new BaseTutorial(32),
			new BaseTutorial(33),
			new BaseTutorial(34)
		};
	}

	public BaseTutorial GetTutorial(int index)
	{
		return this._tutorials[index];
	}

	public BaseTutorial[] GetAllTutorial()
	{
		// Returns the internal array itself, so changing its elements changes the tutorials this
		// object holds.
		return this._tutorials;
	}
}

public class BaseTutorial
{
	protected int _index;

	protected UITutorial _UITutorial;

	public BaseTutorial(int index){
		_index = index;
	}

	public int Index{
		get{ 
			return _index;
		}
	}
	public bool IsComplete{
		get{ 
			// A stored value of 1 marks a step as complete, and 0 marks it as not yet done.
			return (GameStatic.Tutorials[_index] == 1) ? true : false;
		}
	}

	public virtual void Show(Action action, Vector3 position, Vector2 size){
		if (_index == 0) {
			if (GameStatic.Tutorials [_index] == 0 && !this.IsVisible) {
				this.ShowUI (action, position, size);
			}
		} else if (GameStatic.Tutorials [_index] == 0 && GameStatic.Tutorials [_index - 1] == 1 &&	!this.IsVisible) {
			this.ShowUI (action, position, size);
		}
	}

	public virtual void Hide(){
		GameStatic.Tutorials[_index] = 1;
		DataManager.Instance.SaveTutorial();
		if (_UITutorial != null) {
			UnityEngine.Object.Destroy(_UITutorial.gameObject);
		}
	}

	protected void ShowUI(Action action, Vector3 position, Vector2 size)
	{
		// Set before the overlay is created and not cleared anywhere in this class, so one
		// instance shows its step at most once.
		this.IsVisible = true;
		if (this._index == 2) {
			action();
			this.Hide();
		} else {
			// Loads the overlay prefab from Resources and gives it this step, its action and its
			// target area.
			GameObject prefab = Resources.Load<GameObject>("ui/UITutorial");
			GameObject overlay = UnityEngine.Object.Instantiate<GameObject>(prefab);
			this._UITutorial = overlay.GetComponent<UITutorial>();
			this._UITutorial.SetPosition(this, action, position, size);
		}
	}

	protected virtual bool IsVisible {
		get;set;
	}
}

/*
 * Start screen buttons. Num 0 sets UI_Start.GameStart, Num 1 saves the typed name to Player.Name
 * and PlayerPrefs and sets the flag that makes UI_Start show the start button.
 */
using UnityEngine;

public class UI_Start_button : MonoBehaviour {

	public int Num;

	public UIInput Input_name;
	public UILabel label_queding;

	private bool on;

	void Start () {
		on = false;
	}

	void LateUpdate () {
		if (on) {
			this.GetComponent<UIButton> ().isEnabled = false;
		}
		switch (Num) {
		case 1:
			// The confirm button and its label are active only while the input is non-empty,
			// rechecked every frame.
			if (Input_name.value.ToString () == string.Empty) {
				this.GetComponent<UIButton> ().isEnabled = false;
				label_queding.color = new Color (0.4f, 0.4f, 0.4f);
			}
			if (Input_name.value.ToString () != string.Empty) {
				this.GetComponent<UIButton> ().isEnabled = true;
				label_queding.color = new Color (1f, 1f, 1f);
			}
			break;
		}
	}

	void OnClick () {
		
		switch (Num) {
		case 0:
			UI_Start.GameStart = true;
			on = true;
			break;

		case 1:
			UI_Start.Name_save = 1;
			PlayerPrefs.SetInt ("Name_save", 1);

			Player.Name = Input_name.value.ToString ();
			PlayerPrefs.SetString ("Name", Input_name.value);

			on = true;
			break;
		}
	}
}

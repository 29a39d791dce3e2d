/*
 * Mirrors the saved "GameMode" integer onto a slider and two labels. SetDefficultData loads it
 * from PlayerPrefs into the UI, and changeDifficulty writes the slider value back. The slider
 * value indexes both the name and the color arrays, so it must stay below both lengths.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class DifficultMode {
	public Slider _difficultySlider;
	public Text [] _difficltyText;
	public Color [] _difficultyColor = new Color [0];
	/// <summary>
	/// Slider values 0 to 3 pick these names; for example, a saved value of 2 shows MEDIUM.
	/// </summary>
	public string[] _difficultyName = new [] {"FREE TIME","EASY","MEDIUM","HARD"};

	public void SetDefficultData(){
		_difficultySlider.value = PlayerPrefs.GetInt("GameMode");

		_difficltyText[0].text = _difficultyName[(int)_difficultySlider.value];
		_difficltyText[1].text = _difficultyName[(int)_difficultySlider.value];

		_difficltyText[0].color = _difficultyColor[(int)_difficultySlider.value];
		_difficltyText[1].color = _difficultyColor[(int)_difficultySlider.value];

	}

	public void changeDifficulty(){
		_difficltyText[0].text = _difficultyName[(int)_difficultySlider.value];
		_difficltyText[1].text = _difficultyName[(int)_difficultySlider.value];

		_difficltyText[0].color = _difficultyColor[(int)_difficultySlider.value];
		_difficltyText[1].color = _difficultyColor[(int)_difficultySlider.value];

		PlayerPrefs.SetInt("GameMode",(int)_difficultySlider.value);
	}
}

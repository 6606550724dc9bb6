/*
 * Makes an options slider mirror a value from optionsManagement. Each frame it reads the value
 * chosen by thisSlider, rounds it to one decimal place, writes it to the slider and shows it in
 * the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class uiSliderUpdater : MonoBehaviour
{
    private Slider mySlider;
    [SerializeField] private optionsManagement oms;
    [SerializeField] private SliderType thisSlider;
    [SerializeField] private Text numberText;
    private enum SliderType
    {
        HoldLength,
        CharAudio,
        OtherAudio,
        Music
    }
    private void Start()
    {
        mySlider = GetComponent<Slider>();
    }
    private void Update()
    {
        // For example, 0.46 becomes Mathf.Round(4.6) / 10 = 0.5, which audio sliders show as 50
        // and HoldLength shows as 0.5.
        mySlider.value = Mathf.Round(currentSliderStatus(thisSlider) * 10) / 10;
        if (thisSlider != SliderType.HoldLength)
        {
            numberText.text = ((int)(mySlider.value * 100)).ToString();
        }
        else
        {
            numberText.text = mySlider.value.ToString();
        }
    }
    private float currentSliderStatus(SliderType sliderToCheck)
    {
        switch (sliderToCheck)
        {
            case SliderType.HoldLength:
                return oms.ax_defaultHold;
            case SliderType.CharAudio:
                return oms.ax_CharacterAudioLevel;
            case SliderType.OtherAudio:
                return 0;
            case SliderType.Music:
                return 0;
            default:
                return 0;
        }
    }

}

// Stand-in for NGUI's UISlider: a progress bar (value) the user could drag; nothing more is used.
public class UISlider : UIProgressBar
{
}

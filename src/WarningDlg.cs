using UnityEngine;

/// <summary>
/// A floating warning: newer warnings push it up, and it removes itself after DestoryTime seconds.
/// </summary>
public class WarningDlg : MonoBehaviour
{
    public UILabel LableWarningText;
    public float DestoryTime = 2f;
    public float FloatStep = 40f;

    float m_life_time;

    public void Create(string text)
    {
        if (LableWarningText != null)
        {
            LableWarningText.text = text;
        }
        m_life_time = 0;
    }

    /// <summary>
    /// Steps counts the warnings below this one.
    /// </summary>
    public void FloatUp(int steps)
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(pos.x, steps * FloatStep, pos.z);
    }

    void Update()
    {
        m_life_time += Time.deltaTime;
        if (m_life_time >= DestoryTime)
        {
            Destroy(gameObject);
        }
    }
}

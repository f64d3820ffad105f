/*
 * Cycles a set of GameObjects on each button press. On each click it shows the next object, hides
 * the previous one and writes the shown index to a text label.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickSwitchGameObject : MonoBehaviour
{
    private int index;
    public GameObject[] Objects;
    public Text Textik;

    private GameObject m_current;

    // Use this for initialization
    void Start ()
    {
        // Needs a Button on the same GameObject, and registers Click on its onClick event.
        GetComponent<Button>().onClick.AddListener(Click);
    }
	
    void Click()
    {
        if (Objects == null || Objects.Length == 0) return;

        // The index is wrapped before use and incremented after. With three objects, successive
        // clicks show 0, 1, 2, 0 and so on.
        if (index >= Objects.Length) index = 0;
        SetGameObject(Objects[index]);
        Textik.text = index.ToString();
        index++;
    }

    /// <summary>
    /// Callable from outside as well; it swaps the active object but leaves the click index
    /// unchanged.
    /// </summary>
    public void SetGameObject(GameObject gameObject)
    {
        if (m_current != null) m_current.SetActive(false);

        m_current = gameObject;
        m_current.SetActive(true);
    }

    // Update is called once per frame
    void Update ()
    {
		
    }
}

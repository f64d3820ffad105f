/*
 * Places marker objects and plays sprite-sheet effects at given world positions, using two fixed
 * arrays as pools. AddEffect reuses effects round-robin, AddPosition hands out markers in order,
 * and Clear hides both and rewinds their counters.
 */
using UnityEngine;

namespace Assets.Main.src.game.engines.books
{
  public class BookSelector : MonoBehaviour
  {
    public GameObject[] _BookSelector;
    public SpriteSheet[] _BookParticle;
    int m_index;
    int m_indexParticle;
    void Awake()
    {
    }
    public void AddEffect(Vector3 position)
    {
      _BookParticle[m_indexParticle].gameObject.SetActive(true);
      _BookParticle[m_indexParticle].GotoAndPlay(0);
      _BookParticle[m_indexParticle].gameObject.transform.position = position;
      // Wraps to 0 after the last element, so with 3 effects a fourth call restarts the first one.
      m_indexParticle++;
      if (m_indexParticle > _BookParticle.Length - 1)
      {
        m_indexParticle = 0;
      }
    }
    public void AddPosition(Vector3 position)
    {
      // Past the array's end the call shows nothing but still counts, so markers stay used up
      // until Clear.
      if (m_index <= _BookSelector.Length - 1)
      {
        _BookSelector[m_index].SetActive(true);
        _BookSelector[m_index].transform.position = position;
      }
      m_index++;
    }
    public void Clear()
    {
      m_index = 0;
      m_indexParticle = 0;
      for (int i = 0; i < _BookSelector.Length; i++)
      {
        _BookSelector[i].SetActive(false);
      }
      for (int i = 0; i < _BookParticle.Length; i++)
      {
        _BookParticle[i].gameObject.SetActive(false);
      }
    }
  }
}

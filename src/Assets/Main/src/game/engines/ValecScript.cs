/*
 * Scrolls a vertical strip of pooled items, cycling their types, then brings it to rest on chosen
 * types. Init lays out valecHeight + 2 items and optional static copies. Rotate starts the motion:
 * Update shifts every item by speed, and LimitPositions wraps any item that leaves the strip to
 * the other end with a type from GetNextType. After SetLastItems, Stop switches GetNextType to the
 * final list; once that list is used up, the items snap into slots and the motion ends.
 * PinItemToStatic mirrors a strip item's type onto the static copy in the same slot.
 */
using Assets.External_Assets.Utils.pool.gameObject;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;

namespace Assets.Main.src.game.engines
{
  public class ValecScript : MonoBehaviour
  {
    #region Public fields

    /// <summary>
    /// Strip items; list order matches height only right after Init or after the settling sort in
    /// GetNextType, and PinItemToStatic relies on that order.
    /// </summary>
    public List<IValecItemScript> _valecItems = new List<IValecItemScript>();
    public List<IValecItemScript> _staticItems = new List<IValecItemScript>();

    /// <summary>
    /// Types cycled while spinning; this list must be non-empty before Init, which already calls
    /// GetNextType.
    /// </summary>
    public List<int> _rotateItemsTypes;
    public List<int> _lastItemsTypes;

    public float _speed = 1;

    public GameObject StaticItemsHolder;

    #endregion Public fields

    #region Private fields

    private string _prefabId = string.Empty;
    private int _itemHeight = 0;
    private int _valecHeight = 0;

    private int _currentRotateTypeIndex = 0;
    private int _currentLastItemTypeIndex = 0;

    /// <summary>
    /// _canRotate means spinning freely; _canFinishRotation means still moving but drawing types
    /// from _lastItemsTypes until they run out.
    /// </summary>
    private bool _canRotate = false;
    private bool _canFinishRotation = false;

    #endregion Private fields

    #region Methods

    public void Init(string prefabId, int itemHeight, int valecHeight, bool createStaticItems = false)
    {
      _prefabId = prefabId;
      _itemHeight = itemHeight;
      _valecHeight = valecHeight;

      Clear();

      // One spare item sits below and one above the visible slots: for valecHeight 3 and
      // itemHeight 100 the items sit at -100, 0, 100, 200 and 300.
      for (int i = 0; i < valecHeight + 2; i++)
      {
        var item = ObjectFactoryGO._getNewObject(_prefabId).gameObject.GetComponent<IValecItemScript>();

        item.Item.transform.SetParent(this.gameObject.transform, false);
        item.Item.transform.localPosition = new Vector3(0, i * _itemHeight - _itemHeight, 0);
        item.Item.transform.localScale = new Vector3(1f, 1f, 1f);

        item.SetType(GetNextType());
        item.SetIsStatic(false);

        _valecItems.Add(item);
      }

      if (createStaticItems)
      {
        // Static copies occupy only the visible slots, from 0 to (valecHeight - 1) * itemHeight,
        // and stay hidden until pinned.
        for (int i = 0; i < valecHeight; i++)
        {
          var item = ObjectFactoryGO._getNewObject(_prefabId).gameObject.GetComponent<IValecItemScript>();

          item.Item.transform.SetParent(StaticItemsHolder.transform, false);
          item.Item.transform.localPosition = new Vector3(0, i * _itemHeight, 0);
          item.Item.transform.localScale = new Vector3(1f, 1f, 1f);

          item.SetType(0);
          item.SetIsStatic(true);
          item.Item.SetActive(false);

          _staticItems.Add(item);
        }
      }
    }

    private int GetNextType()
    {
      int type = 0;
      if (_canFinishRotation)
      {
        // Final types are consumed in list order as items wrap in.
        type = _lastItemsTypes[_currentLastItemTypeIndex];
        _currentLastItemTypeIndex++;

        if (_currentLastItemTypeIndex >= _lastItemsTypes.Count)
        {
          _currentLastItemTypeIndex = 0;

          // Sorting by height gives the lowest item the lowest slot, so the tweens settle the
          // items without crossing. It also restores the index order PinItemToStatic uses.
          _valecItems.Sort((x, y) => x.Item.transform.localPosition.y.CompareTo(y.Item.transform.localPosition.y));

          // Clearing this flag is what halts movement in Update; the OutBack tween then settles
          // each item onto its slot over 0.3 seconds.
          _canFinishRotation = false;
          for (int i = 0; i < _valecItems.Count; i++)
          {
            _valecItems[i].Item.transform.DOLocalMoveY(i * _itemHeight - _itemHeight, 0.3f).SetEase(Ease.OutBack, 5);
          }
        }
      }
      else
      {
        type = _rotateItemsTypes[_currentRotateTypeIndex];
        _currentRotateTypeIndex++;

        if (_currentRotateTypeIndex >= _rotateItemsTypes.Count)
        {
          _currentRotateTypeIndex = 0;
        }
      }

      return type;
    }

    public void Clear()
    {
      // Walking backward keeps the remaining indices valid while items are removed; _destroy hands
      // each item back through its PoolableItemGO component.
      for (int i = _valecItems.Count - 1; i >= 0; i--)
      {
        _valecItems[i].Item.GetComponent<PoolableItemGO>()._destroy();
        _valecItems.Remove(_valecItems[i]);
      }

      for (int i = _staticItems.Count - 1; i >= 0; i--)
      {
        _staticItems[i].Item.GetComponent<PoolableItemGO>()._destroy();
        _staticItems.Remove(_staticItems[i]);
      }
    }

    public void SetLastItems(List<int> lastItemsTypes)
    {
      // The copy keeps the following Add out of the caller's list. One more type is appended from
      // the normal cycle, or from the current final list if settling has already begun.
      _lastItemsTypes = (from i in lastItemsTypes select i).ToList();
      _lastItemsTypes.Add(GetNextType());
    }

    public void Rotate(int speed = 15)
    {
      // A second call while spinning or settling is ignored, so the speed cannot change mid-spin.
      if (_canRotate || _canFinishRotation)
      {
        return;
      }

      _speed = speed;
      _canRotate = true;
    }

    public void Stop()
    {
      // Repeated calls while settling do nothing.
      if (_canFinishRotation)
      {
        return;
      }

      _canRotate = false;
      _canFinishRotation = true;
    }

    private void LimitPositions()
    {
      if (_speed > 0)
      {
        for (int i = 0; i < _valecItems.Count; i++)
        {
          // Wrapping by (valecHeight + 2) * itemHeight keeps the spacing: with 3 and 100, an item
          // at -105 moves to 395, just above the top spare.
          if (_valecItems[i].Item.transform.localPosition.y < -_itemHeight)
          {
            _valecItems[i].Item.transform.localPosition += new Vector3(0, (_valecHeight + 2) * _itemHeight, 0);
            _valecItems[i].SetType(GetNextType());
          }
        }
      }
      else if (_speed < 0)
      {
        for (int i = 0; i < _valecItems.Count; i++)
        {
          // Mirror case for negative speed: anything above valecHeight * itemHeight moves down by
          // the same span.
          if (_valecItems[i].Item.transform.localPosition.y > _valecHeight * _itemHeight)
          {
            _valecItems[i].Item.transform.localPosition -= new Vector3(0, (_valecHeight + 2) * _itemHeight, 0);
            _valecItems[i].SetType(GetNextType());
          }
        }
      }
    }

    public IValecItemScript PinItemToStatic(IValecItemScript valecItem)
    {
      // Index 0 is the spare below the view, so strip index k maps to static index k - 1; not
      // found (-1) or index 0 returns null.
      var itemIndex = _valecItems.IndexOf(valecItem);
      
      if (itemIndex > 0)
      {
        var item = _staticItems[itemIndex - 1];
        item.SetType(valecItem._type);
        item.Item.SetActive(true);

        return item;
      }
      return null;
    }

    public void ClearStaticItems()
    {
      foreach (var item in _staticItems)
      {
        item.Item.SetActive(false);
        item.SetType(0);
      }
    }

    #endregion Methods

    #region Unity Methods

    private void Update()
    {
      if (_canRotate || _canFinishRotation)
      {
        // Speed is in item heights per second; clamping to one item height per frame limits how
        // far past a wrap bound an item can go before LimitPositions moves it.
        float newDeltaTime = Time.smoothDeltaTime * _itemHeight * _speed;
        newDeltaTime = Mathf.Clamp(newDeltaTime, -_itemHeight, _itemHeight);

        for (int i = 0; i < _valecItems.Count; i++)
        {
          _valecItems[i].Item.transform.localPosition -= new Vector3(0, newDeltaTime, 0);
        }

        LimitPositions();
      }
    }

    #endregion Unity Methods
  }
}

/*
 * Keeps an inspector-edited list of collectible balls as an asset and exposes it only through a
 * read-only wrapper, which is built on first access.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "New balls data")]
public class BallsData : ScriptableObject
{
    [SerializeField]
    private List<CollectibleBallData> _ballsData;

    private IReadOnlyCollection<CollectibleBallData> _readOnlyBallsData;
    public IReadOnlyCollection<CollectibleBallData> Balls
    {
        get
        {
            // The wrapper is created once and cached. It wraps the serialized list without copying
            // it, so later changes to that list show through Balls.
            if (_readOnlyBallsData == null)
            {
                _readOnlyBallsData = new System.Collections.ObjectModel.ReadOnlyCollection<CollectibleBallData>(_ballsData);
            }

            return _readOnlyBallsData;
        }
    }
}

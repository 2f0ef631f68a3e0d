/*
 * A trigger volume inside a piece. When the player's collider enters, WorldManager is told the
 * player reached this piece. For any entering collider, the curve is reset, kept, or changed by
 * _offset at _changeSpeed, always or by chance, depending on ChangeType.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(IBoxCollider))]
public class WorldPieceTrigger : MonoBehaviour {

    WorldPiece _worldPiece;

    [SerializeField] CurverChangeType ChangeType;
    [SerializeField][Range(0,1)]float _probability;
    [SerializeField]Vector2 _offset = Vector2.zero;
    [SerializeField] float _changeSpeed = 0.1f;

	void Awake () {
        _worldPiece = GetComponentInParent<WorldPiece>();
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            WorldManager.Instance.OnPlayerPieceChange(_worldPiece);
        }
        switch (ChangeType)
        {
            case CurverChangeType.None:
                SuperManager.Instance.CurverSetterIns.ChangeToNormalCurve();
                break;
            case CurverChangeType.Random:
                // Random.Range with floats includes both ends, so _probability 0.3 changes the
                // curve on about 30% of entries and 0 never does.
                if (Random.Range(0f,1f) < _probability)
                {
                    ChangeCurve();
                }
                break;
            case CurverChangeType.Keep:
                break;
            case CurverChangeType.Absolutely:
                ChangeCurve();
                break;
            default:
                break;
        }

    }

    void ChangeCurve()
    {
        SuperManager.Instance.CurverSetterIns.ChangePieceCurve(_offset,_changeSpeed);
    }
}

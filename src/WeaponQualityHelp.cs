/*
 * A singleton that maps each QualityType to an inspector-set colour and display name. Awake runs
 * the base singleton Awake and then builds a dictionary from the serialized array. GetQualityInfo
 * looks entries up by type.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponQualityHelp : MonoBehaviourSingleton<WeaponQualityHelp> {

    [System.Serializable]
    public struct QualityInfo
    {
        [SerializeField]
        private QualityType _type;
        [SerializeField]
        private Color _qualityColor;
        [SerializeField]
        private string _qualityName;

        public QualityType Type { get { return _type; } }
        public Color QualityColor { get { return _qualityColor; } }
        public string QualityName { get { return _qualityName; } }
    }

    [SerializeField]
    private QualityInfo[] _qualityInfos;

    private Dictionary<QualityType, QualityInfo> _qualityInfoByType;

    private bool _initted = false;

    protected new void Awake()
    {
        base.Awake();
        Init();
    }

    private void Init()
    {
        // The flag makes repeat calls no-ops, so the dictionary is built only once.
        if (_initted) return;
        _qualityInfoByType = new Dictionary<QualityType, QualityInfo>();
        foreach (var qualityInfo in _qualityInfos)
        {
            // Dictionary.Add throws on a repeated key, so each QualityType may appear only once in
            // _qualityInfos.
            _qualityInfoByType.Add(qualityInfo.Type, qualityInfo);
        }
        _initted = true;
    }

    public QualityInfo GetQualityInfo(QualityType type)
    {
        // The indexer throws KeyNotFoundException for a type with no entry in the array.
        return _qualityInfoByType[type];
    }
	
}

/*
 * Each frame, casts a ray down from just above the parent onto the Ground layer and rests this
 * shadow on the point it hits.
 */
using UnityEngine;

public class BlobShadow : SelfTransformMonoBehaviour {
    
    private Transform _parenTransform;
    private int groundlayer;
    private RaycastHit hit;

    void Start()
    {
        base.Start();

        groundlayer = LayerMask.GetMask("Ground");
        _parenTransform = SelfTransform.parent;
    }
    public void Update () {
       
        Vector3 origin = _parenTransform.position;
        origin.y += 0.1f;

        if (Physics.Raycast(origin, Vector3.down*5, out hit, Mathf.Infinity, groundlayer))
        {
           
            Vector3 pos = SelfTransform.position;
            // Origin 1.1 and hit distance 1.0 give ground height 0.1, plus a 0.03 lift, so 0.13.
            pos.y = (origin.y - hit.distance+0.03f);
            SelfTransform.position = pos;
        }
    }

}

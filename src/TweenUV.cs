/*
 * Plays a flipbook by shifting the main texture's offset across a countX × countY grid of frames
 * at animSpeed frames per second of scaled time.
 */
using UnityEngine;

public class TweenUV : MonoBehaviour
{
    public int animSpeed = 10;
    public int countX = 4;
    public int countY = 4;

    private Renderer _mRenderer;
 
    float offsetX;
    float offsetY;
    Vector2 singleTexSize;
    float uvTime;
 
   void Start()
    {
        _mRenderer = GetComponent<Renderer>();
    }
   
   void Update () {
       float anim = (Mathf.Floor(uvTime*animSpeed));
       offsetX = anim / countX;
       // The formula removes the column part and divides by both counts. For example, with a 4 × 4
       // grid and frame 5, offsetX is 1.25 and offsetY is -(5 - 1) / 4 / 4 = -0.25.
       offsetY = -(anim - (anim % countX))/countY/countX;
       _mRenderer.material.SetTextureOffset("_MainTex",new Vector2(offsetX,offsetY));
       uvTime += Time.deltaTime;
   }
}

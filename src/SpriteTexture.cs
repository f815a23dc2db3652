using UnityEngine;

[System.Serializable]
public class SpriteTexture : UnityEngine.MonoBehaviour
{
    public int uvAnimationTileX = 27;
    public int uvAnimationTileY = 1;
    public float framesPerSecond = 10f;
    public Texture sprite;

    /// <summary>
    /// Steps through the tile sheet by time: at 27x1 tiles and 10 fps, second 3 gives index 30 % 27
    /// = 3, so offset (3/27, 0).
    /// </summary>
    public virtual void  Update()
    {
        int index = (int)(Time.time * framesPerSecond);
        // Repeat when exhausting all frames
        index = index % (uvAnimationTileX * uvAnimationTileY);
    
        // Size of every tile
        Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
    
        // split into horizontal and vertical index
        int uIndex = index % uvAnimationTileX;
        int vIndex = index / uvAnimationTileX;
    
        // build offset
        // v coordinate is the bottom of the image in opengl so we need to invert.
        Vector2 offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y);
    
        renderer.material.SetTextureOffset ("_MainTex", offset);
        renderer.material.SetTextureScale ("_MainTex", size);
    }

}

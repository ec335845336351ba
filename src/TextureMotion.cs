/*
 * Scrolls and stretches the main texture of the object's own material every frame. The offset
 * wraps to stay within magnitude 1. The tiling grows at its own speed until its magnitude passes
 * the matching max, then is set to that max.
 */
using UnityEngine;

public class TextureMotion : MonoBehaviour
{
    public float offsetXSpeed;
    public float offsetYSpeed;
    public float tilingXSpeed;
    public float tilingYSpeed;
    public float maxTilingX = 5.0f;
    public float maxTilingY = 5.0f;
    Vector2 _offset = Vector2.zero;
    Vector2 _tiling = Vector2.zero;
    Vector2 _originalTiling = Vector2.zero;
    Material _mat;

    // Use this for initialization
    void Start ()
    {
        if(GetComponent<Renderer>() != null && GetComponent<Renderer>().material != null)
        {
            // Reading Renderer.material gives this object its own material instance, so the
            // changes do not reach other objects that share the material.
            _mat = GetComponent<Renderer>().material;
        }
        else
        {
            Debug.LogError("No way to animate a texture, use this script on a GameObject with a Renderer and Material attatched");
        }

        _tiling = _originalTiling = _mat.GetTextureScale("_MainTex");		
    }
	
    // Update is called once per frame
    void Update ()
    {
        _offset.x += offsetXSpeed*Time.deltaTime;
        // Offset past magnitude 1 becomes 1 - |x|, e.g. 1.02 and -1.02 both become -0.02, keeping
        // it in range.
        if(FTools.FloatAbs(_offset.x) > 1.0f)
        {
            _offset.x = 1.0f - FTools.FloatAbs(_offset.x);
        }

        _offset.y += offsetYSpeed*Time.deltaTime;
        if(FTools.FloatAbs(_offset.y) > 1.0f)
        {
            _offset.y = 1.0f - FTools.FloatAbs(_offset.y);
        }

        _tiling.x += tilingXSpeed*Time.deltaTime;
        if(FTools.FloatAbs(_tiling.x) > FTools.FloatAbs(maxTilingX))
        {
            // The tiling is set to the signed max. For example, with max 5, a tiling of 5.1
            // becomes 5 and stays there while the speed keeps pushing it past the limit.
            _tiling.x = maxTilingX;
        }

        _tiling.y += tilingYSpeed*Time.deltaTime;
        if(FTools.FloatAbs(_tiling.y) > FTools.FloatAbs(maxTilingY))
        {
            _tiling.y = maxTilingY;
        }
		
        _mat.SetTextureOffset("_MainTex",_offset);
        _mat.SetTextureScale("_MainTex",_tiling);
    }
}

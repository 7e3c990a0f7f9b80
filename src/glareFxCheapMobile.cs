/*
 * Image effect that adds a glare pass to the camera image, and it also runs in edit mode. The
 * frame is optionally reduced to a quarter of its size and blurred a set number of times by
 * ping-ponging between two temporary textures. A final blit through the glare material then draws
 * the result to the destination. Both materials are created lazily on first use and destroyed in
 * OnDisable.
 */
using UnityEngine;
using UnityEngine.Rendering;

[ExecuteInEditMode]
public class glareFxCheapMobile : MonoBehaviour
{	
	public float intensity = 5.0f;
	public float threshold = 0.5f;
    public bool fastestMode = false;

    public int blurIteration = 0;
	public Texture2D lensDirt;
	public Shader shader;
	private Material rbMaterial;
    public Shader blurShader;
    private Material m_BlurMaterial = null;


    Material GetMaterial()
	{
		// The material is built on first use and hidden, so it is neither saved with the scene nor
		// shown in the hierarchy.
		if (rbMaterial == null)
		{
			rbMaterial = new Material(shader);
			rbMaterial.hideFlags = HideFlags.HideAndDontSave;
		}
		return rbMaterial;
	}

    protected Material blurMaterial
    {
        get
        {
            if (m_BlurMaterial == null)
            {
                m_BlurMaterial = new Material(blurShader);
                m_BlurMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_BlurMaterial;
        }
    }

    /// <summary>
    /// After this, GetMaterial and blurMaterial build fresh materials on their next access.
    /// </summary>
    protected void OnDisable()
    {
        if (rbMaterial)
        {
            DestroyImmediate(rbMaterial);
        }
        if (m_BlurMaterial)
        {
            DestroyImmediate(m_BlurMaterial);
        }
    }

    void Start()
	{
		// Either missing shader turns the component off, so OnRenderImage stops being called and
		// no material is built from a null shader.
		if (shader == null)
		{
			Debug.LogError("No glare shader assigned!", this);
			enabled = false;
		}
        if (blurShader == null)
        {
            Debug.LogError("No blur shader assigned!", this);
            enabled = false;
        }
    }
    public void FourTapCone(RenderTexture source, RenderTexture dest)
    {
        // Samples four diagonal neighbours 0.75 texels away through the blur material, giving one
        // blur pass per call.
        float off = 0.75f;
        Graphics.BlitMultiTap(source, dest, blurMaterial,
            new Vector2(-off, -off),
            new Vector2(-off, off),
            new Vector2(off, off),
            new Vector2(off, -off)
            );
    }

    private void DownSample4x(RenderTexture source, RenderTexture dest)
    {
        float off = 1.0f;
        Graphics.BlitMultiTap(source, dest, blurMaterial,
            new Vector2(-off, -off),
            new Vector2(-off, off),
            new Vector2(off, off),
            new Vector2(off, -off)
            );
    }

    // Called by camera to apply image effect
    void OnRenderImage (RenderTexture source, RenderTexture dest)
	{
		// Inputs are clamped every frame and the limits are written back into the public fields:
		// threshold to 0..1 and intensity to 0..10.
		threshold = Mathf.Clamp01(threshold);
		intensity = Mathf.Clamp(intensity,0.0f,10.0f);
		
		GetMaterial().SetFloat ("_int", intensity);
		GetMaterial().SetTexture ("_OrgTex", source);
		GetMaterial().SetTexture ("_lensDirt", lensDirt);
		GetMaterial().SetFloat ("_threshold", threshold);
       
        // Fastest mode skips both the blur and the downsampling and blits the full-size source
        // directly.
        if (fastestMode)
        {
            blurIteration = 0;
        }
        if (blurIteration > 0)
        {
            // These are quarter-size buffers, so 1920x1080 becomes 480x270; integer division drops
            // any remainder.
            RenderTexture buffer = RenderTexture.GetTemporary(source.width / 4, source.height / 4, 0);
            RenderTexture buffer2 = RenderTexture.GetTemporary(source.width / 4, source.height / 4, 0);

            DownSample4x(source, buffer);

            // Blur the small texture
            bool oddEven = true;
            for (int it = 0; it < blurIteration; it++)
            {
                if (oddEven)
                    FourTapCone(buffer, buffer2);
                else
                    FourTapCone(buffer2, buffer);
                oddEven = !oddEven;
            }
            // oddEven shows which buffer holds the last pass. With one iteration the blur lands in
            // buffer2 and oddEven turns false, so buffer2 is drawn.
            if (oddEven)
                Graphics.Blit(buffer, dest, GetMaterial());
            else
                Graphics.Blit(buffer2, dest, GetMaterial());

            RenderTexture.ReleaseTemporary(buffer);
            RenderTexture.ReleaseTemporary(buffer2);
        }
        else
        {
            if (!fastestMode)
            {
                RenderTexture buffer = RenderTexture.GetTemporary(source.width / 4, source.height / 4, 0);
                DownSample4x(source, buffer);
                Graphics.Blit(buffer, dest, GetMaterial());
                RenderTexture.ReleaseTemporary(buffer);
            }
            else
            {
                Graphics.Blit(source, dest, GetMaterial());
            }
        }
     
    }
}

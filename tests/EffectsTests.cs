/*
 * Drives the menu, a zone game and the title's outline effect, checking through timed views and
 * component values that the highlights pulse, the modifiers window fades in and out, a wave's end
 * brings the vignette and the next wave's colour, and the outline draws its shadows beneath each
 * glyph.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class EffectsTests : Play
{
    [Fact]
    public void MenuHighlightsPulseAndTheModifiersWindowFadesInAndOut()
    {
        Do(Setup.ToZoneSelect);
        Image glow = Find<GlowHighlight>().GetComponent<Image>();
        Image theme = Find<ThemeSelectHighlight>().GetComponent<Image>();
        Do("click Menu", "wait 1");
        // Alphas sampled a quarter second apart must differ, and each must stay inside its own
        // range.
        float glowBefore = glow.color.a;
        float themeBefore = theme.color.a;
        Do("wait 0.25");
        Assert.NotEqual(glowBefore, glow.color.a);
        Assert.NotEqual(themeBefore, theme.color.a);
        Assert.InRange(glow.color.a, 0.05f, 1f);
        Assert.InRange(theme.color.a, 0.5f, 1f);

        // Part-way through a fade the view adds an alpha note to the button, so the note means
        // fading and its absence means fully shown; after Close the note returns, and 0.2 s later
        // the window is gone.
        Assert.Contains("button Orb Speed Up (alpha 0.", Do("click Modifiers", "wait 0.05", "show"));
        Assert.Contains("button Orb Speed Up\n", Do("click Orb Speed Up", "click Extra Orb", "wait 0.2", "show"));
        Assert.Contains("button Orb Speed Up (alpha 0.", Do("click Close", "wait 0.05", "show"));
        Assert.DoesNotContain("Orb Speed Up", Do("wait 0.2", "show"));
    }

    [Fact]
    public void AWaveEndBringsTheVignetteInAndOutAndTheNextWavesColour()
    {
        Do(Setup.ToZoneSelect);
        Do("click Origins Right", "wait 1", "click Zone 1 Start", "wait 3");
        VignetteAndChromaticAberration vignette = Find<VignetteAndChromaticAberration>();
        Assert.False(vignette.enabled);
        // Five pickups end the wave here; a second later the vignette must be on, with its
        // intensity and chromatic aberration inside their ranges.
        for (int i = 0; i < 5; i++)
        {
            GameController.Instance.PickupCollected();
        }
        Do("wait 1");
        Assert.True(vignette.enabled);
        Assert.InRange(vignette.intensity, 0.1f, 0.25f);
        Assert.InRange(vignette.chromaticAberration, 100f, 1000f);
        // By 2.6 s after the pickups the background carries the next wave's colour, and the
        // vignette is off with its intensity back at zero.
        Assert.Contains("background Square Theme/Magenta\n", Do("wait 1.6", "show"));
        Assert.False(vignette.enabled);
        Assert.Equal(0f, vignette.intensity);
    }

    [Fact]
    public void NicerOutlineDrawsEightShadowsUnderTheGlyphs()
    {
        // Three vertices of one glyph, the first opaque and the other two at alpha 51, are passed
        // through the title's outline directly, with no game running.
        List<UIVertex> glyph = new List<UIVertex>();
        for (int i = 0; i < 3; i++)
        {
            glyph.Add(new UIVertex { position = new Vector3(i, 10f, 0f), color = new Color32(255, 200, 100, i == 0 ? (byte)255 : (byte)51) });
        }
        VertexHelper mesh = new VertexHelper();
        mesh.AddUIVertexTriangleStream(glyph);
        Find<Titlescreen>().titleOutline.ModifyMesh(mesh);
        List<UIVertex> drawn = new List<UIVertex>();
        mesh.GetUIVertexStream(drawn);

        // Eight shadow copies of the three vertices plus the three originals make 27; the
        // originals come last, so they are drawn over the shadows.
        Assert.Equal(27, drawn.Count);
        Assert.Equal(glyph, drawn.GetRange(24, 3));
        // The expected offsets, in the order the shadows are emitted: four diagonals, then right,
        // left, down and up.
        Vector3[] offsets = { new Vector3(1, -1), new Vector3(1, 1), new Vector3(-1, -1), new Vector3(-1, 1), new Vector3(1, 0), new Vector3(-1, 0), new Vector3(0, -1), new Vector3(0, 1) };
        for (int shadow = 0; shadow < 8; shadow++)
        {
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(glyph[i].position + offsets[shadow], drawn[shadow * 3 + i].position);
                // Shadows are black; the opaque vertex's shadow gets alpha 128 and the alpha-51
                // vertices' shadows get 25, so each shadow's alpha follows its own vertex.
                Assert.Equal(new Color32(0, 0, 0, i == 0 ? (byte)128 : (byte)25), drawn[shadow * 3 + i].color);
            }
        }
    }
}

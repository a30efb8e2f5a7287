/*
 * Tests the water scripts through global shader keywords and material vectors. Water builds one
 * object named Water with the given component, and an optional callback sets its Inspector fields.
 * Displacing checks that exactly one of the two displacement keywords is on, following both the
 * component's enabled state and its object's active state. The SpecularLighting tests check
 * _WorldLightDir on the WaterBase's shared material each frame. They also check that nothing is
 * written while the light or material is missing.
 */
using UnityEngine;
using UnityStandardAssets.Water;
using Xunit;

public class WaterTests
{
    static bool On => Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON");
    static bool Off => Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF");

    // The water object as its scene has it: the script, its WaterBase and Inspector fields.
    static T Water<T>(System.Action<T> inspector = null) where T : Component
    {
        T c = null;
        // The lambda assigns the captured c, so the component can be returned after Build.
        Host.Build(() => c = Scenes.Add(Scenes.Make("Water"), inspector));
        return c;
    }

    static void Displacing<T>() where T : Displace
    {
        Play.Fresh();
        var d = Water<T>();
        Assert.True(On && !Off);
        d.enabled = false; Assert.True(Off && !On);
        d.enabled = true; Assert.True(On && !Off);
        d.gameObject.SetActive(false); Assert.True(Off && !On);
        d.gameObject.SetActive(true); Assert.True(On && !Off);

        Play.Fresh();
        // Built already disabled: only the OFF keyword may be set.
        Water<T>(x => x.enabled = false);
        Assert.True(Off && !On);
    }

    [Fact]
    public void DisplaceSetsOneKeywordAtAwakeEnableAndDisable() => Displacing<Displace>();

    [Fact]
    public void SpecularLightingWritesTheLightDirectionEachFrame()
    {
        Play.Fresh();
        var sun = Scenes.Make("Sun").transform;
        var mat = new Material();
        var s = Water<SpecularLighting>(x => { x.specularLight = sun; x.GetComponent<WaterBase>().sharedMaterial = mat; });
        Host.Frame();
        // A default rotation faces forward; after a 90 degree yaw it faces right.
        Assert.True((Vector3)mat.GetVector("_WorldLightDir") == Vector3.forward);
        sun.rotation = Quaternion.Euler(0, 90, 0);
        Host.Frame();
        Assert.True((Vector3)mat.GetVector("_WorldLightDir") == Vector3.right);

        // A WaterBase put on after Start (in place of the first) is found.
        Object.Destroy(s.GetComponent<WaterBase>());
        // Destroy takes effect at the end of the frame, so a frame passes before the new WaterBase
        // is added.
        Host.Frame();
        var later = new Material();
        s.gameObject.AddComponent<WaterBase>().sharedMaterial = later;
        Host.Frame();
        Assert.True((Vector3)later.GetVector("_WorldLightDir") == Vector3.right);
    }

    [Fact]
    public void SpecularLightingWritesNothingWithoutLightOrMaterial()
    {
        Play.Fresh();
        var mat = new Material();
        var s = Water<SpecularLighting>(x => x.GetComponent<WaterBase>().sharedMaterial = mat);
        Host.Run(0.1f);
        // No light was set, so the vector keeps its zero default.
        Assert.True((Vector3)mat.GetVector("_WorldLightDir") == Vector3.zero);

        var sun = Scenes.Make("Sun").transform;
        sun.rotation = Quaternion.Euler(0, -90, 0);
        s.specularLight = sun;
        s.GetComponent<WaterBase>().sharedMaterial = null;
        Host.Run(0.1f);
        s.GetComponent<WaterBase>().sharedMaterial = mat;
        Host.Frame();
        // The null material blocked writes; once restored, the next frame writes the -90 yaw as
        // (-1, 0, 0).
        Assert.True((Vector3)mat.GetVector("_WorldLightDir") == new Vector3(-1, 0, 0));
    }
}

/*
 * Derives, once in Awake, a render texture size and a camera matrix factor from the screen width
 * and an aspect ratio chosen in the inspector, and hands them out through three getters. The width
 * starts as half the screen scaled by 1024/960. The height is that width times the ratio factor,
 * and both are then enlarged by the same scene adjustment value. Screen height is read but has no
 * effect on the results. The getters return 0 until Awake has run.
 */
using UnityEngine;
using System;

public class CYBERO_CardboardRenderingRes : MonoBehaviour
{

    float cameraMatrixFactor;

    int rendertextureWidth_final;
    int rendertextureHeight_final;
    float rendertextureSizeSceneAdjustmentValue = 1.4f;
    float rendertextureHeightFactor;

    int currentScreenWidth;
    int currentScreenHeight;
    int currentScreenWidthHalf;
    int currentScreenHeightHalf;
    int currentScreenWidthQuarter;
    int currentScreenHeightQuarter;

    public RT_AspectRatio selectedAspectRatio;
    int finalAspectRatio;

    // Use this for initialization
    void Awake()
    {
        // Each named ratio sets how many times taller than wide the texture is. Any other value
        // leaves the factor at 0, so the height computed below also becomes 0.
        switch (this.selectedAspectRatio)
        {
            case RT_AspectRatio.Square:
                this.rendertextureHeightFactor = 1f;
                break;
            
            case RT_AspectRatio.DINA:
                this.rendertextureHeightFactor = 1.414f;
                break;

            case RT_AspectRatio.GoldenRatio:
                this.rendertextureHeightFactor = 1.618f;
                break;

            case RT_AspectRatio.Double:
                this.rendertextureHeightFactor = 2f;
                break;

            case RT_AspectRatio.FourToThree:
                this.rendertextureHeightFactor = 4f / 3f;
                break;

            default:
                Debug.Log("CYBERO Cardboard Rendering Resolution: No aspect ratio selected.");
                break;
        }

        
        currentScreenWidth = Screen.width;
        currentScreenHeight = Screen.height;

        currentScreenWidthHalf = currentScreenWidth / 2;
        currentScreenHeightHalf = currentScreenHeight / 2;

        currentScreenWidthQuarter = currentScreenWidthHalf / 2;
        currentScreenHeightQuarter = currentScreenHeightHalf / 2;

        // Example on a 1920-wide screen: 960 × 1024 / 960 = 1024 wide. Golden ratio gives 1024 ×
        // 1.618 = 1656.8, which rounds to 1657 high.
        rendertextureWidth_final = (int)Mathf.Round(currentScreenWidthHalf * (1024f / 960f));
        rendertextureHeight_final = (int)Mathf.Round(rendertextureWidth_final * this.rendertextureHeightFactor);

        // Both sides are scaled by 1.4 only after the height has been derived. Continuing the
        // example, 1024 becomes 1434 (1433.6 rounded) and 1657 becomes 2320 (2319.8 rounded).
        rendertextureWidth_final = (int)Mathf.Round(rendertextureWidth_final * this.rendertextureSizeSceneAdjustmentValue);
        rendertextureHeight_final = (int)Mathf.Round(rendertextureHeight_final * this.rendertextureSizeSceneAdjustmentValue);

        // Width over height is about one over the ratio factor, so multiplying by half the factor
        // lands near 0.5 for every named ratio, off only by rounding: 1434 / 2320 × 0.809 ≈ 0.5.
        cameraMatrixFactor = (float)rendertextureWidth_final / rendertextureHeight_final;
        cameraMatrixFactor = cameraMatrixFactor * (rendertextureHeightFactor / 2);

        Debug.Log("cameraMatrixFactor " + cameraMatrixFactor);
        Debug.Log("rendertextureHeight_final " + rendertextureHeight_final);
        Debug.Log("rendertextureWidth_final " + rendertextureWidth_final);


    }

    public int ReturnRendertextureHeight() {
        return rendertextureHeight_final;
    }

    public int ReturnRendertextureWidth() {
        return rendertextureWidth_final;
    }

    public float ReturnWorldCamMatrixFactor() {
        return cameraMatrixFactor;
    }
}

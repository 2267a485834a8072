/*
 * Snow-covered chest: the skinned renderer shows the inherited paintable mesh until the chest
 * opens, then switches to usualMeshPaint's mesh and plays the snow burst. A colour theme change
 * repaints usualMeshPaint at both indices, but the renderer's mesh is reassigned only on the first
 * theme change. While hardness is positive, shots go to the base handler; once it is used up, they
 * only replay the snow particles and sound.
 */
using UnityEngine;

public class SnowChest : Box
{
        [Header("References")]
        [SerializeField]
        private ParticleSystem snowDestroy;
        [SerializeField]
        private PaintableMask usualMeshPaint;
        [SerializeField]
        private SkinnedMeshRenderer meshRenderer;

        private bool isOpened;
        private bool reassingMeshes = true;

        public override void OnGet()
        {
                base.OnGet();

                meshRenderer.sharedMesh = paintable.Mesh;
                isOpened = false;
        }

        protected override void OnOpen()
        {
                base.OnOpen();

                meshRenderer.sharedMesh = usualMeshPaint.Mesh;
                snowDestroy.Play();
                isOpened = true;
        }

        protected override void OnColorThemeChanged(ColorTheme theme)
        {
                base.OnColorThemeChanged(theme);

                usualMeshPaint.Paint(theme.evenColor, evenIndex);
                usualMeshPaint.Paint(theme.oddColor, oddIndex);

                if (reassingMeshes == true)
                {
                        meshRenderer.sharedMesh = isOpened == true ? usualMeshPaint.Mesh : paintable.Mesh;
                        reassingMeshes = false;
                }
        }

        protected override void OnShot()
        {
                if (CurrentHardness > 0)
                        base.OnShot();
                else
                {
                        snowDestroy.Play();
                        Singleton<AudioManager>.Instance.OnSnowDestroy();
                }
        }
}

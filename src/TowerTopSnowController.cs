/*
 * Singleton that places one randomly chosen snow piece on top of the current tower and plays a
 * burst when the tower is destroyed. Start instantiates one copy of each prefab. When Level
 * changes tower, the build-end and destroyed handlers move from the former tower to the new one.
 * When the build animation ends, a piece is placed at a random point and yaw on the top element.
 * When the tower is destroyed, that piece is hidden and particles play at its pose.
 */
using UnityEngine;

public class TowerTopSnowController : Singleton<TowerTopSnowController>
{
        [SerializeField]
        private GameObject[] snowPrefabs;
        [SerializeField]
        private ParticleSystem snowDestroyParticles;

        private GameObject[] snow;
        private Tower activeTower;
        /// <summary>
        /// Stays -1 until the first build animation ends; OnTowerDestroyed indexes snow with this
        /// value, so it relies on that order.
        /// </summary>
        private int activeSnow = -1;

        protected override void Awake()
        {
                base.Awake();

                Singleton<Level>.Instance.EventOnTowerChanged += OnTowerChanged;
        }

        private void Start()
        {
                snow = new GameObject[snowPrefabs.Length];

                for (int i = 0; i < snow.Length; i++)
                {
                        snow[i] = Instantiate(snowPrefabs[i]);
                }
        }

        private void OnTowerChanged(Tower former, Tower current)
        {
                if (former != null)
                {
                        former.Animator.EventOnTowerBuildAnimationEnded -= OnTowerBuildAnimationEnded;
                        former.EventOnTowerDestroyed -= OnTowerDestroyed;
                }
                current.Animator.EventOnTowerBuildAnimationEnded += OnTowerBuildAnimationEnded;
                current.EventOnTowerDestroyed += OnTowerDestroyed;

                activeTower = current;
        }

        private void OnTowerBuildAnimationEnded()
        {
                TowerElement towerTop = activeTower.TopElement;

                activeSnow = Random.Range(0, snow.Length);
                snow[activeSnow].SetActive(true);
                // The offset is a random distance up to SnowParticlesMaxRadius in a random
                // horizontal direction. For example, a 90-degree yaw with distance 0.5 moves the
                // piece 0.5 units along +x from the top surface. Parenting happens after
                // positioning, so this world pose is kept.
                snow[activeSnow].transform.position = towerTop.SurfacePosition + QuaternionExtensions.RandomYRotation() * (Vector3.forward * Random.Range(0f, towerTop.SnowParticlesMaxRadius));
                snow[activeSnow].transform.rotation = QuaternionExtensions.RandomYRotation();
                snow[activeSnow].transform.SetParent(towerTop.transform);
        }

        private void OnTowerDestroyed()
        {
                snow[activeSnow].SetActive(false);
                // This object takes the piece's pose before the particles play, so the burst
                // appears where the snow was.
                transform.position = snow[activeSnow].transform.position;
                transform.rotation = snow[activeSnow].transform.rotation;

                snowDestroyParticles.Play();
        }
}

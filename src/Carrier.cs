using System;
using UnityEngine;

/// <summary>
/// Носитель колец
/// Носит их через 3 точки, одна из которых является стартовой, вторая контрольной, третья финальной
/// Маршрут движения: from -> through -> to
/// Маршрут вращения: from <-> through по квадратичной кривой Бёзье, через определённый промежуток включается перемещение to
/// </summary>
public class Carrier : MonoBehaviour
{
    /// <summary>
    /// Стартовая точка
    /// </summary>
    private Vector3 from;
    /// <summary>
    /// Контрольная точка
    /// </summary>
    private Vector3 through;
    /// <summary>
    /// Финальная точка
    /// </summary>
    private Vector3 to;

    [SerializeField]
    private float movingSpeed = 5;
    /// <summary>
    /// В этом промежутке перемещения из стартовой к контрольной точке включается вращения
    /// </summary>
    [SerializeField, Range(0, 1)]
    private float startRotation = 0.75f;

    /// <summary>
    /// Текущее состояние
    /// </summary>
    private CarrierState state = CarrierState.REACHED;

    /// <summary>
    /// Вызывается когда носитель отнёс колёца
    /// </summary>
    public event Action EventOnTripCompleted;

    private SmoothStartInterpolator<Vector3> movementFromInterpolator = new SmoothStartInterpolator<Vector3>(Vector3.Lerp);
    private SmoothFinishInterpolator<Vector3> movementToInterpolator = new SmoothFinishInterpolator<Vector3>(Vector3.Lerp);
    private QuadraticBezier rotationBezier = new QuadraticBezier();
    private Interpolator<float> rotationInterpolator = new Interpolator<float>(0, 1, Mathf.Lerp);
    private float rotationSpeed = 1;

    /// <summary>
    /// Отнести колёца
    /// Не вызывается во время перемещения петли
    /// </summary>
    /// <param name="from">Начальная точка</param>
    /// <param name="through">Контрольная точка</param>
    /// <param name="to">Конечная точка</param>
    public void Carry(Vector3 from, Vector3 through, Vector3 to)
    {
        this.from = from;
        this.through = through;
        this.to = to;

        movementFromInterpolator.Reuse(from, through);
        state = CarrierState.FROM;
        transform.position = from;
        transform.forward = (through - from).normalized;
    }

    /// <summary>
    /// Переместить колёца в указанную точку
    /// </summary>
    /// <param name="to"></param>
    public void Move(Vector3 to)
    {
        state = CarrierState.TO;
        movementToInterpolator.Reuse(transform.position, to);
    }

    private void Update()
    {
        switch (state)
        {
            //Если колёца были взяты
            case CarrierState.FROM:
                //Если процент перемещения больше процента, при котором включается вращение
                if (movementFromInterpolator.Percent >= startRotation)
                {
                    state = CarrierState.ROTATION;
                    rotationInterpolator.Reset();
                    rotationBezier.Reuse(transform.position, through, Vector3.Lerp(to, through, movementFromInterpolator.Percent));
                    //Расчитвываем скорость вращения таким образом, чтобы перемещение до контрольной точки совершилось до тех пор пока на кривой не будет достигнут процент активации вращения
                    rotationSpeed = (through - from).magnitude / rotationBezier.Magnitude * movingSpeed;
                }
                else
                {
                    //Перемещаем петлю к контрольной точке
                    transform.position = movementFromInterpolator.Interpolate(movingSpeed * Time.deltaTime);
                }
                break;
            case CarrierState.ROTATION:
                if (!rotationInterpolator.IsInterpolated)
                {
                    rotationBezier.Get(rotationInterpolator.Interpolate(rotationSpeed * Time.deltaTime), out Vector3 position, out Vector3 forward);
                    transform.position = position;
                    transform.forward = forward;
                }
                else
                {
                    state = CarrierState.TO;
                    movementToInterpolator.Reuse(transform.position, to);
                }
                break;
            case CarrierState.TO:
                //Если кольца ещё не доставлены
                if (!movementToInterpolator.IsInterpolated)
                {
                    transform.position = movementToInterpolator.Interpolate(movingSpeed * Time.deltaTime);
                }
                else
                {
                    //Колёца уже доставленны
                    state = CarrierState.REACHED;
                    EventOnTripCompleted?.Invoke();
                }
                break;
            case CarrierState.REACHED:
                break;
        }
    }
}

// Stand-in for RCC_CarControllerV3, the car controller: the scripts only switch it on and off.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
}

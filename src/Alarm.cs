/*
 * Declares an empty MonoBehaviour component that holds no fields and no behaviour.
 */
using UnityEngine;

namespace ixtador.brasatra
{
    public class Alarm : MonoBehaviour
    {
        
    }
}

/*
 * Names three deactivation choices: never, outside of camera, or timeout.
 */
using UnityEngine;

namespace Exploder2D {
    public enum DeactivateOptions {
        Never,
        OutsideOfCamera,
        Timeout
    }
}

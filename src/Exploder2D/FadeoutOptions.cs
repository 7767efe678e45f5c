/*
 * Names three fadeout choices: none, alpha fade, or scaling down.
 */
using UnityEngine;

namespace Exploder2D {
    public enum FadeoutOptions {
        None,
        FadeoutAlpha,
        ScaleDown
    }
}

/*
 * Pairs a SpriteMesh with a centroid point in local coordinates.
 */
using UnityEngine;
using Exploder2D.Core;

namespace Exploder2D.Core {
    public struct CutterMesh {
        public SpriteMesh mesh;
        public Vector2 centroidLocal;
    }
}

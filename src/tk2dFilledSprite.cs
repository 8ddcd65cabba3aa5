/*
 * Renders a sprite definition as a dynamic mesh that can be partly filled. On four-vertex sprites,
 * fillValue between 0 and 1 pulls one edge of the quad toward the opposite edge, and the UVs are
 * cut by the same fraction, so the texture is cropped rather than squashed. fillDirection picks
 * which vertex pairs move, and isFillInverted picks which side stays fixed. Build and
 * UpdateGeometryImpl rebuild the whole mesh, while UpdateVerticesImpl and UpdateColorsImpl refresh
 * only positions or colors. SetPositions and FixUVs both take their pairs from getIndices, which
 * keeps geometry and crop in step.
 */
namespace TimeManagerEngine
{
    using System;
    using UnityEngine;

    [AddComponentMenu("2D Toolkit/Sprite/tk2dFilledSprite"), RequireComponent(typeof(MeshFilter)), RequireComponent(typeof(MeshRenderer)), ExecuteInEditMode]
    public class tk2dFilledSprite : tk2dBaseSprite
    {
        /// <summary>
        /// Mesh owned by this component: created in Awake or in Build, marked DontSave, and
        /// destroyed in OnDestroy.
        /// </summary>
        private Mesh mesh;
        /// <summary>
        /// Working buffers reused between updates and reallocated when the sprite definition's
        /// counts change.
        /// </summary>
        private Vector3[] meshVertices;
        private Vector4[] meshTangents;
        private Vector3[] meshNormals;
        private Color32[] meshColors;

        /// <summary>
        /// Fraction of the sprite shown: 1 is full, and 0 collapses the moving edge onto the fixed
        /// one. It applies only to four-vertex sprites.
        /// </summary>
        public float fillValue = 1;
        public FillDirection fillDirection;
        /// <summary>
        /// Swaps which edge of each pair moves.
        /// </summary>
        public bool isFillInverted;

        private void Awake()
        {
            base.Awake();
            this.mesh = new Mesh();
            this.mesh.MarkDynamic();
            this.mesh.hideFlags = HideFlags.DontSave;
            base.GetComponent<MeshFilter>().mesh = this.mesh;
            // An out-of-range sprite id is reset to 0 before building, so Build can index
            // spriteDefinitions.
            if (base.Collection)
            {
                if ((this._spriteId < 0) || (this._spriteId >= base.Collection.Count))
                {
                    this._spriteId = 0;
                }
                this.Build();
            }
        }

        protected void OnDestroy()
        {
            if (this.mesh)
            {
                UnityEngine.Object.Destroy(this.mesh);
            }
            // The collider mesh held by the base class is destroyed here as well.
            if (base.meshColliderMesh)
            {
                UnityEngine.Object.Destroy(base.meshColliderMesh);
            }
        }

        public override void Build()
        {
            // Buffers are sized to the current definition; normals and tangents stay empty arrays
            // when the definition has none.
            tk2dSpriteDefinition currentSpriteDef = base.collectionInst.spriteDefinitions[base.spriteId];
            this.meshVertices = new Vector3[currentSpriteDef.positions.Length];
            this.meshColors = new Color32[this.meshVertices.Length];
            this.meshNormals = new Vector3[0];
            this.meshTangents = new Vector4[0];
            if ((currentSpriteDef.normals != null) && (currentSpriteDef.normals.Length > 0))
            {
                this.meshNormals = new Vector3[currentSpriteDef.normals.Length];
            }
            if ((currentSpriteDef.tangents != null) && (currentSpriteDef.tangents.Length > 0))
            {
                this.meshTangents = new Vector4[currentSpriteDef.tangents.Length];
            }
            this.SetPositions(this.meshVertices, this.meshNormals, this.meshTangents);
            this.SetColors(this.meshColors);
            // Covers Build being called while no mesh exists yet.
            if (this.mesh == null)
            {
                this.mesh = new Mesh();
                this.mesh.MarkDynamic();
                this.mesh.hideFlags = HideFlags.DontSave;
                base.GetComponent<MeshFilter>().mesh = this.mesh;
            }
            this.mesh.Clear();
            this.mesh.vertices = this.meshVertices;
            this.mesh.normals = this.meshNormals;
            this.mesh.tangents = this.meshTangents;
            this.mesh.colors32 = this.meshColors;
            // Base UVs are assigned first, and FixUVs then crops them to match the filled
            // positions.
            this.mesh.uv = currentSpriteDef.uvs;
            FixUVs();
            // Triangles are set after the vertices, so their indices refer to an already filled
            // vertex array.
            this.mesh.triangles = currentSpriteDef.indices;
            this.mesh.bounds = AdjustedMeshBounds(GetBounds(), base.renderLayer);
            this.UpdateMaterial();
            this.CreateCollider();
        }

        /// <summary>
        /// These static factories add or create a plain tk2dSprite, not a filled one.
        /// </summary>
        public static new tk2dSprite AddComponent(GameObject go, tk2dSpriteCollectionData spriteCollection, int spriteId)
        {
            return tk2dBaseSprite.AddComponent<tk2dSprite>(go, spriteCollection, spriteId);
        }

        public static new tk2dSprite AddComponent(GameObject go, tk2dSpriteCollectionData spriteCollection, string spriteName)
        {
            return tk2dBaseSprite.AddComponent<tk2dSprite>(go, spriteCollection, spriteName);
        }

        public static new GameObject CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor)
        {
            return CreateFromTexture<tk2dSprite>(texture, size, region, anchor);
        }

        protected override void UpdateGeometry()
        {
            this.UpdateGeometryImpl();
        }

        protected override void UpdateColors()
        {
            this.UpdateColorsImpl();
        }

        protected override void UpdateVertices()
        {
            this.UpdateVerticesImpl();
        }

        /// <summary>
        /// Skipped until Build has filled the buffers; otherwise colors are recomputed into the
        /// existing array.
        /// </summary>
        protected void UpdateColorsImpl()
        {
            if ((this.mesh == null) || (this.meshColors == null) || (this.meshColors.Length == 0))
            {
                return;
            }
            this.SetColors(this.meshColors);
            this.mesh.colors32 = this.meshColors;
        }

        protected void UpdateVerticesImpl()
        {
            // Refreshes positions, normals, tangents and UVs without clearing the mesh. The vertex
            // buffer is not resized here, so a definition with a different vertex count needs
            // UpdateGeometryImpl instead.
            tk2dSpriteDefinition currentSpriteDef = base.collectionInst.spriteDefinitions[base.spriteId];
            if ((this.mesh == null) || (this.meshVertices == null) || (this.meshVertices.Length == 0))
            {
                return;
            }
            if (currentSpriteDef.normals.Length != this.meshNormals.Length)
            {
                this.meshNormals = ((currentSpriteDef.normals != null) && (currentSpriteDef.normals.Length > 0)) ? new Vector3[currentSpriteDef.normals.Length] : new Vector3[0];
            }
            if (currentSpriteDef.tangents.Length != this.meshTangents.Length)
            {
                this.meshTangents = ((currentSpriteDef.tangents != null) && (currentSpriteDef.tangents.Length > 0)) ? new Vector4[currentSpriteDef.tangents.Length] : new Vector4[0];
            }
            this.SetPositions(this.meshVertices, this.meshNormals, this.meshTangents);
            this.mesh.vertices = this.meshVertices;
            this.mesh.normals = this.meshNormals;
            this.mesh.tangents = this.meshTangents;
            this.mesh.uv = currentSpriteDef.uvs;
            FixUVs();
            this.mesh.bounds = AdjustedMeshBounds(GetBounds(), base.renderLayer);
        }

        /// <summary>
        /// Full rebuild for sprite changes: resizes the vertex and color buffers when the vertex
        /// count changes, resizes normals and tangents to match, then clears and refills the mesh.
        /// </summary>
        protected void UpdateGeometryImpl()
        {
            if (this.mesh == null)
            {
                return;
            }
            tk2dSpriteDefinition currentSpriteDef = base.collectionInst.spriteDefinitions[base.spriteId];
            if ((this.meshVertices == null) || (this.meshVertices.Length != currentSpriteDef.positions.Length))
            {
                this.meshVertices = new Vector3[currentSpriteDef.positions.Length];
                this.meshColors = new Color32[this.meshVertices.Length];
            }
            if ((this.meshNormals == null) || ((currentSpriteDef.normals != null) && (this.meshNormals.Length != currentSpriteDef.normals.Length)))
            {
                this.meshNormals = new Vector3[currentSpriteDef.normals.Length];
            }
            else if (currentSpriteDef.normals == null)
            {
                this.meshNormals = new Vector3[0];
            }
            if ((this.meshTangents == null) || ((currentSpriteDef.tangents != null) && (this.meshTangents.Length != currentSpriteDef.tangents.Length)))
            {
                this.meshTangents = new Vector4[currentSpriteDef.tangents.Length];
            }
            else if (currentSpriteDef.tangents == null)
            {
                this.meshTangents = new Vector4[0];
            }
            this.SetPositions(this.meshVertices, this.meshNormals, this.meshTangents);
            this.SetColors(this.meshColors);
            this.mesh.Clear();
            this.mesh.vertices = this.meshVertices;
            this.mesh.normals = this.meshNormals;
            this.mesh.tangents = this.meshTangents;
            this.mesh.colors32 = this.meshColors;
            this.mesh.uv = currentSpriteDef.uvs;
            FixUVs();
            this.mesh.bounds = AdjustedMeshBounds(GetBounds(), base.renderLayer);
            this.mesh.triangles = currentSpriteDef.indices;
        }

        protected override void UpdateMaterial()
        {
            Renderer meshRenderer = base.GetComponent<Renderer>();
            // Compares against sharedMaterial and assigns a material only when the definition's
            // material differs.
            if (meshRenderer.sharedMaterial != base.collectionInst.spriteDefinitions[base.spriteId].materialInst)
            {
                meshRenderer.material = base.collectionInst.spriteDefinitions[base.spriteId].materialInst;
            }
        }

        protected override int GetCurrentVertexCount()
        {
            // Reports the buffer length, which is 0 before Build.
            return (this.meshVertices != null) ? this.meshVertices.Length : 0;
        }

        public override void ForceBuild()
        {
            base.ForceBuild();
            // Reattaches this mesh to the MeshFilter after the base rebuild.
            base.GetComponent<MeshFilter>().mesh = this.mesh;
        }

        /// <summary>
        /// Resizes the sprite by moving its untrimmed bounds' min by dMin and max by dMax, applied
        /// as a scale change plus a position shift. When shrinking an axis below a tenth of a
        /// texel, the old scale is kept and that axis's min offset is dropped. Example: untrimmed
        /// width 100 at scale 1 with dMax.x 50 gives scale 1.5; oldMin.x -50 becomes newMin.x -75,
        /// so with dMin 0 the object moves 25 local units in x.
        /// </summary>
        public override void ReshapeBounds(Vector3 dMin, Vector3 dMax)
        {
            float minSizeInTexels = 0.1f;
            tk2dSpriteDefinition current = this.CurrentSprite;
            Vector3 oldAbsScale = new Vector3(Mathf.Abs(this._scale.x), Mathf.Abs(this._scale.y), Mathf.Abs(this._scale.z));
            Vector3 oldMin = Vector3.Scale(current.untrimmedBoundsData[0], this._scale) - (0.5f * Vector3.Scale(current.untrimmedBoundsData[1], oldAbsScale));
            Vector3 newAbsScale = (Vector3.Scale(current.untrimmedBoundsData[1], oldAbsScale) + dMax) - dMin;
            newAbsScale.x /= current.untrimmedBoundsData[1].x;
            newAbsScale.y /= current.untrimmedBoundsData[1].y;
            if ((current.untrimmedBoundsData[1].x * newAbsScale.x) < (current.texelSize.x * minSizeInTexels))
            {
                if (newAbsScale.x < oldAbsScale.x)
                {
                    dMin.x = 0f;
                    newAbsScale.x = oldAbsScale.x;
                }
            }
            if ((current.untrimmedBoundsData[1].y * newAbsScale.y) < (current.texelSize.y * minSizeInTexels))
            {
                if (newAbsScale.y < oldAbsScale.y)
                {
                    dMin.y = 0f;
                    newAbsScale.y = oldAbsScale.y;
                }
            }
            // A near-zero old scale gives a ratio of 0 instead of dividing by zero.
            Vector2 scaleRatio = new Vector2( 
                Mathf.Approximately(oldAbsScale.x, 0f) ? 0f : (newAbsScale.x / oldAbsScale.x), 
                Mathf.Approximately(oldAbsScale.y, 0f) ? 0f : (newAbsScale.y / oldAbsScale.y));
            Vector3 newMin = new Vector3(oldMin.x * scaleRatio.x, oldMin.y * scaleRatio.y);
            Vector3 localOffset = ((dMin + oldMin) - newMin);
            localOffset.z = 0f;
            // The offset is in local space and is turned into a world position through the
            // transform.
            base.transform.position = base.transform.TransformPoint(localOffset);
            this.scale = new Vector3(this._scale.x * scaleRatio.x, this._scale.y * scaleRatio.y, this._scale.z);
        }

        protected void FixUVs()
        {
            // Only quads are cropped; other meshes keep the definition's UVs.
            if (mesh.vertexCount != 4)
            {
                return;
            }
            // Reloads the base UVs so repeated calls do not compound the crop.
            mesh.uv = collectionInst.spriteDefinitions[spriteId].uvs;

            Vector2[] uvs = new Vector2[mesh.uv.Length];

            for (int i = 0; i < uvs.Length; i++)
                uvs[i] = mesh.uv[i];

            var indices = getIndices();

            // Moves the second UV of each pair toward the first by (1 - fillValue) of their
            // difference. Example: fillValue 0.25 with UVs 0 and 1 leaves the moved one at 0.25.
            uvs[indices[1]] -= (mesh.uv[indices[1]] - mesh.uv[indices[0]]) * (1f - fillValue);
            uvs[indices[3]] -= (mesh.uv[indices[3]] - mesh.uv[indices[2]]) * (1f - fillValue);
            mesh.uv = uvs;
        }

        private void swap(ref int a, ref int b)
        {
            int t = a;
            a = b;
            b = t;
        }

        private int[] getIndices()
        {
            int[] indices = new int[4];

            // Horizontal pairs vertex 0 with 1 and 2 with 3; Vertical pairs 0 with 2 and 1 with 3.
            // In each pair the first index stays and the second moves.
            if (fillDirection == FillDirection.Horizontal)
            {
                indices[0] = 0;
                indices[1] = 1;
                indices[2] = 2;
                indices[3] = 3;
            }
            else if (fillDirection == FillDirection.Vertical)
            {
                indices[0] = 0;
                indices[1] = 2;
                indices[2] = 1;
                indices[3] = 3;
            }

            // Inverting swaps the roles within each pair, so the opposite edge moves.
            if (isFillInverted)
            {
                swap(ref indices[0], ref indices[1]);
                swap(ref indices[2], ref indices[3]);
            }

            return indices;
        }

        protected override void SetPositions(Vector3[] positions, Vector3[] normals, Vector4[] tangents)
        {
            tk2dSpriteDefinition def = base.collectionInst.spriteDefinitions[base.spriteId];
            // Positions are the definition's positions scaled per axis by _scale.
            int vertexCount = base.GetNumVertices();
            for (int i = 0; i < vertexCount; i++)
            {
                positions[i].x = def.positions[i].x * this._scale.x;
                positions[i].y = def.positions[i].y * this._scale.y;
                positions[i].z = def.positions[i].z * this._scale.z;
            }
            // Uses the same pairs and fraction as FixUVs, so the quad shrinks where the texture is
            // cropped. Example: horizontal fill 0.5 with vertex 0 at x -1 and vertex 1 at x 1
            // moves vertex 1 to x 0.
            if (vertexCount == 4)
            {
                int[] indices = getIndices();
                positions[indices[1]] -= (positions[indices[1]] - positions[indices[0]]) * (1 - fillValue);
                positions[indices[3]] -= (positions[indices[3]] - positions[indices[2]]) * (1 - fillValue);
            }
            int normalCount = def.normals.Length;
            // Normals and tangents are copied only when the buffer sizes match the definition;
            // otherwise they are left unchanged.
            if (normals.Length == normalCount)
            {
                for (int j = 0; j < normalCount; j++)
                {
                    normals[j] = def.normals[j];
                }
            }
            int tangentCount = def.tangents.Length;
            if (tangents.Length == tangentCount)
            {
                for (int k = 0; k < tangentCount; k++)
                {
                    tangents[k] = def.tangents[k];
                }
            }
        }

        [ContextMenu("TEMP")]
        public void MarkVertices()
        {
            for (int i = 0; i < mesh.vertices.Length; i++)
            {
                Vector3 vertex = mesh.vertices[i];
                GameObject go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                go.transform.parent = transform;
                go.transform.localPosition = vertex;
                go.transform.localScale = Vector3.one * 20f;
                go.name = i.ToString();
            }
        }

        /// <summary>
        /// Chooses which vertex pairing getIndices uses.
        /// </summary>
        public enum FillDirection
        {
            Horizontal,
            Vertical
        }
    }
}

/*
 * Builds a 2D terrain from a polyline of surface points. It turns that polyline into a two-submesh
 * mesh and a PolygonCollider2D, scatters sprite decorations under the surface and picks two player
 * positions. GenerateLevel runs everything in a fixed order: it prepares the decoration container,
 * rects and MeshFilter, fills LevelPoints and AllowedSpawnPlace with one of the two generators,
 * then calls CreateMesh, CreateGroundObjects and PositionPlayers, each of which reads what the
 * earlier steps produced. Generation reseeds UnityEngine.Random from RandomSeed, and later random
 * draws continue that sequence. Gizmos show the rects, spawn segments, player positions and
 * decoration candidates in the editor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// Holds the generation settings as inspector fields and keeps the generated results in fields, so
/// gizmos and other components can read them after GenerateLevel.
/// </summary>
public class Level : MonoBehaviour
{
    /// <summary>
    /// The generators span x from about -Width/2 to beyond Width/2, and floor heights are measured
    /// up from -Height/2.
    /// </summary>
    [Header("Size")]
    public float Width;
    public float Height;
    [Header("Effects and Sounds")]
    public GameObject HitEffect;
    public GameObject StickEffect;
    public AudioClip[] HitSound;
    public AudioClip[] StickSound;
    [Header("Generation Parameters")]
    public int RandomSeed;
    [Space]
    [MinMaxSlider(0.1f, 50f)]
    public Vector2 PlatformWidth;
    [Range(0f, 50f)]
    public float PlatformHeight;
    [Range(0f, 50f)]
    public float MinPlatformHeight;
    [Space]
    [MinMaxSlider(0f, 2.5f)]
    public Vector2 SlopeAngle;
    [Range(-2f,2f)]
    public float GrassOffset;
    [Range(0.1f, 10f)]
    public float GroundTextureScale;
    [Range(0.1f, 10f)] 
    public float GrassTextureScale;
    [Space] 
    [MinMaxSlider(0.1f, 50f)] 
    public Vector2 PlayersDistance;
    [Range(0.1f, 2f)] 
    public float PlayerDistanceFromCorner;
    public Sprite[] GroundParts;
    [Range(0.1f, 2f)] 
    public float GroundPartsScale;

    /// <summary>
    /// Jittered grid spots under the surface where decorations may go; filled by
    /// CreateGroundObjects and drawn by the gizmos.
    /// </summary>
    private List<Vector3> _ground_possible_locations;
    /// <summary>
    /// Parent of pooled decoration objects, reused across generations.
    /// </summary>
    private GameObject _groundPartsContainer;
    [HideInInspector] public List<SpawnPlace> AllowedSpawnPlace;
    [HideInInspector] public List<Vector3> PlayersPositions;

    [HideInInspector] public GameObject LevelContainer;
    [HideInInspector] public MeshFilter MeshFilter;
    /// <summary>
    /// Surface polyline ordered left to right, written by the generators and read by CreateMesh and
    /// GetPointOnLevel.
    /// </summary>
    [HideInInspector] public List<Vector3> LevelPoints;
    [HideInInspector] public Rect LevelRect;
    [HideInInspector] public Rect CameraRect;
    private Mesh _mesh;
    // Use this for initialization
    private void Start()
    {
        // Rect takes the lower-left corner, so AdditionalHeight extends LevelRect upward only;
        // CameraRect is the same box without it. GenerateLevel recomputes both.
        LevelRect = new Rect(transform.position.x - Width / 2, transform.position.y - Height / 2,
            Width, Height + AdditionalHeight);

        CameraRect = new Rect(transform.position.x - Width / 2, transform.position.y - Height / 2,
            Width, Height);
    }

    /// <summary>
    /// Returns p with y replaced by the surface height at p.x, interpolated on the first raw
    /// LevelPoints segment whose x range strictly contains p.x; the mesh's rounded corners are not
    /// used. Example: segment (0,0)-(10,5) and p.x = 4 give y = 0 + 4/10·5 = 2.
    /// </summary>
    public Vector3 GetPointOnLevel(Vector3 p)
    {
        for (var i = 0; i < LevelPoints.Count - 1; i++)
        {
            var point1 = LevelPoints[i];
            var point2 = LevelPoints[i + 1];
            if (point1.x < p.x && point2.x > p.x)
            {
                return new Vector3(p.x, point1.y + (p.x - point1.x) / (point2.x - point1.x) * (point2.y - point1.y),
                    p.z);
            }
        }
        // When no segment strictly contains p.x (outside the polyline, exactly on a point's x, or
        // fewer than two points) p comes back unchanged, y included.
        return p;
    }

    /// <summary>
    /// Reuses LevelContainer if set, otherwise the scene object named _LevelContainer, and creates
    /// one only when neither exists.
    /// </summary>
    private void CreateOrFindLevelContainer()
    {
        if (LevelContainer != null)
            return;

        LevelContainer = GameObject.Find("_LevelContainer");

        if (LevelContainer != null)
            return;

        LevelContainer = new GameObject {
            name = "_LevelContainer"
        };

    }

    /// <summary>
    /// Drawn in the editor while the object is selected; player spheres sit half a unit above each
    /// position.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(LevelRect.center, new Vector3(LevelRect.width, LevelRect.height, 1f));
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(CameraRect.center, new Vector3(CameraRect.width, CameraRect.height, 1f));
        if (PlayersPositions != null)
        {
            Gizmos.color = Color.red;
            foreach (var playerPos in PlayersPositions)
                Gizmos.DrawSphere(playerPos + new Vector3(0f,0.5f,0f), 0.4f);
        }

        if (AllowedSpawnPlace != null)
        {
            Gizmos.color = Color.yellow;
            foreach (var spawnPlace in AllowedSpawnPlace)
                Gizmos.DrawWireCube((spawnPlace.Start + spawnPlace.End) /2f , new Vector3(spawnPlace.End.x - spawnPlace.Start.x , 1f, 1f));
        }
        
        if (_ground_possible_locations != null)
        {
            Gizmos.color = Color.yellow;
            foreach(var position in _ground_possible_locations)
                Gizmos.DrawWireSphere(position ,1f);
        }
    }

    /// <summary>
    /// Builds alternating flat platforms and slopes from left to right and records one spawn
    /// segment per platform.
    /// </summary>
    private List<Vector3> GenerateSimpleLevel(int seed,float corner_radius, float min_height, float max_height, Vector2 platform_width, Vector2 slope_angle)
    {
        var points = new List<Vector3>();
        AllowedSpawnPlace = new List<SpawnPlace>();
        
        UnityEngine.Random.InitState(RandomSeed);
        // Starts 2·corner_radius + max_height/2 left of -Width/2, so the first platform begins
        // outside the Width span.
        var x = -Width / 2 - 2f * corner_radius - max_height / 2f;
        // Int Range excludes its upper bound, so the first floor index is 0 or 1.
        var y = UnityEngine.Random.Range(0, 2) * max_height - Height / 2f + min_height;
        var prev_y = y;
        var last = 0;
        var current = 0;
        points.Add(new Vector3(x, y, transform.position.z));
        while (x < Width / 2f)
        {
            var width = Mathf.Max(corner_radius, UnityEngine.Random.Range(platform_width.x, platform_width.y));
            
            // Spawn segment inset by PlayerDistanceFromCorner from both platform ends, at the
            // platform's height; its z is 0, not the level's z.
            AllowedSpawnPlace.Add(new SpawnPlace
                {Start = new Vector3(x + PlayerDistanceFromCorner, y, 0f) , End = new Vector3(x + width - PlayerDistanceFromCorner, y, 0f)});

            x += width;
            // Each pass adds a platform end point and then a slope end point, so after the first
            // point the list alternates between the two.
            points.Add(new Vector3(x, y, transform.position.z));
            prev_y = y;

            // Range(0, 2) returns 0 or 1, and a repeat of the previous index is bumped up by one,
            // so each new index differs from the last pass's among 0, 1 and 2. Example: last 1,
            // draw 1 → 2. With Height 20, MinPlatformHeight 2 and PlatformHeight 5, floors sit at
            // y = -8, -3 and 2.
            current = UnityEngine.Random.Range(0, 2);
            if (current == last)
            {
                current += 1;
                if (current > 2) current = 0;
            }

            last = current;
            
            y = current * max_height - Height / 2f + min_height;
            // Forces at least 2·corner_radius of height change so both rounded corners of the
            // slope fit; a zero difference goes up, since Mathf.Sign(0) is 1. Example: radius 0.5,
            // prev -3, target -2.5 → -2.
            if (Mathf.Abs(y - prev_y) < 2f * corner_radius)
            {
                y = prev_y + 2f * corner_radius * Mathf.Sign(y - prev_y);
            }

            // Slope run is the height change times a random factor: a 5-unit drop with factor 0.4
            // spans 2 units, and a factor of 0 gives a vertical step.
            x += Mathf.Abs(prev_y - y) *
                 UnityEngine.Random.Range(slope_angle.x , slope_angle.y);
            
            points.Add(new Vector3(x, y, transform.position.z));
        }

        // The loop ends once x reaches Width/2; this extends the last floor further right.
        x += corner_radius + max_height/2f;
        points.Add(new Vector3(x, y, transform.position.z));
        return points;
    }

    /// <summary>
    /// Flat surface of two points, each 2 units beyond the Width span, at MinPlatformHeight above
    /// -Height/2; the reseed keeps later random draws tied to RandomSeed.
    /// </summary>
    private List<Vector3> GenerateTutorialLevel(float min_height)
    {
        var points = new List<Vector3>();
        AllowedSpawnPlace = new List<SpawnPlace>();
        
        UnityEngine.Random.InitState(RandomSeed);
        var x1 = -Width / 2 - 2f;
        var x2 = Width / 2 +2f;
        var y = -Height / 2f + min_height;
        points.Add(new Vector3(x1, y, transform.position.z));
        // One spawn segment covering the line minus 10 units at each end; with Width 40 it runs
        // from x = -12 to 12.
        AllowedSpawnPlace.Add(new SpawnPlace
            {Start = new Vector3(x1 + 10f, y, 0f) , End = new Vector3(x2 - 10f, y, 0f)});
        points.Add(new Vector3(x2, y, transform.position.z));
        return points;
    }

    public float AdditionalHeight = 15f;
    [Range(0.1f, 2f)]
    public float CornerRadius = 0.1f;
    [Range(1, 25)]
    public int CornerPoints = 5;
    [Space]
    [Range(0.1f, 20f)]
    public float GrassWidth = 0.1f;
    
    
    /// <summary>
    /// Builds the grass strip along the rounded surface as submesh 0, the ground fill below it as
    /// submesh 1, and the collider path from the ground outline.
    /// </summary>
    private void CreateMesh()
    {
        // Grass sits one unit further toward -z than the ground, and GrassOffset shifts only the
        // grass vertically.
        var groundShift = new Vector3(0f, 0f, -8f);
        var grassShift = new Vector3(0f, GrassOffset, -9f);
        var meshPoints = new List<Vector3>();
        var grassTriangles = new List<int>();
        var grassUVs = new List<Vector2>();
        var groundPoints = new List<Vector3>();
        var landUVs = new List<Vector2>();
        // The mesh is reused across generations; Clear drops old vertices and indices first.
        if (_mesh == null)
        {
            _mesh = new Mesh();
        }
        else
        {
            _mesh.Clear();
        }
        _mesh.subMeshCount = 2;

        var old = new Vector3();
        var grassSize = GrassWidth;
        // Grass vertices come in pairs: an outer point on the surface with UV v = 1, then an inner
        // point offset by the grass width with v = 0; the first pair offsets straight down.
        var pathLength = 0f;
        // Start
        meshPoints.Add(LevelPoints[0] + grassShift);
        old = meshPoints[0];
        grassUVs.Add(new Vector2(pathLength, 1f));
        meshPoints.Add(LevelPoints[0] + grassShift + new Vector3(0f ,-grassSize, 0f));
        grassUVs.Add(new Vector2(pathLength,0f));
        groundPoints.Add(LevelPoints[0] + groundShift);
        landUVs.Add(new Vector2(LevelPoints[0].x, LevelPoints[0].y));
        // Every interior point becomes an arc of radius CornerRadius tangent to both adjacent
        // segments; the two end points stay as they are.
        for (var index = 1; index < LevelPoints.Count-1; index++)
        {
            var p = LevelPoints[index];
            var p1 = LevelPoints[index - 1];
            var p2 = LevelPoints[index + 1];

            // This is the bisector.
            var n = ((p- p1).normalized + (p- p2).normalized).normalized;
            
            // Calculate the angle between the previous, current, and next point. We use this to calculate the end points.
            var n1 = Mathf.Deg2Rad * Vector3.Angle((p1-p), (p2-p)); 
            
            // Calculate the direction we should move (positive (1) = up, negative (-1) = down)
            var a1 = Mathf.Atan2((p1 - p).x, (p1 - p).y);
            var a2 = Mathf.Atan2((p2 - p).x, (p2 - p).y);
            var da = a1 - a2;
            // da1 is the arc's sweep direction, taken from the edge angles measured clockwise from
            // +y by the swapped Atan2 arguments; it also picks the side of the arc the grass inner
            // edge goes on.
            var da1 = (-da > Mathf.PI ? 1 : -1);

            // What is the distance between the corner points?
            var tw = CornerRadius / Mathf.Tan(n1 / 2);

            // tw is the distance from the corner to each tangent point, R / tan(θ/2), and
            // hypothenuse the distance from the corner to the circle's center. For a 90° corner
            // with radius 1: tw = 1, hypothenuse ≈ 1.41.
            var hypothenuse = Mathf.Sqrt(CornerRadius * CornerRadius + tw * tw);

            // Find the bounding points for our circle.
            var start = p - (p - p1).normalized * tw;
            // The bisector n points away from both neighbours, so the center computed next, p -
            // n·hypothenuse, lies inside the corner's wedge.
            var end = p - (p - p2).normalized * tw;

            // Find the middle of our circle.
            var middle = p - n * hypothenuse;

            // Figure out the angle between the end points.
            var ca1 = Mathf.Atan2((start - middle).x, (start - middle).y);
            
            // na1 is the arc's angle, π minus the corner angle; ca1 is the start point's angle
            // around the center in the same convention that Sin for x and Cos for y use below.
            var na1 = Mathf.Deg2Rad* Vector3.Angle((start - middle),(end - middle));
            
            // Each outer arc vertex is followed by one inner vertex, keeping the strict
            // outer/inner alternation the triangle loop needs.
            for (var ti = 0; ti <= CornerPoints; ti++)
            {
                var c = ca1 + ti * 1.0f / CornerPoints * (na1) * da1;
                
                // We store each point on the arc.
                meshPoints.Add(grassShift + middle + new Vector3(CornerRadius * Mathf.Sin(c) , CornerRadius * Mathf.Cos(c) , 0f));
                
                // UV u is the running length along the outer edge, so the grass texture continues
                // unbroken around corners.
                pathLength += (meshPoints[meshPoints.Count - 1] - old).magnitude;
                old = meshPoints[meshPoints.Count - 1];
                grassUVs.Add(new Vector2(pathLength,1f));
                // The ground outline reuses the arc points at ground depth, so the ground fill and
                // the collider follow the rounded surface.
                groundPoints.Add(meshPoints[meshPoints.Count - 1] - grassShift + groundShift);
                landUVs.Add(new Vector2(meshPoints[meshPoints.Count - 1].x,meshPoints[meshPoints.Count - 1].y));
                
                if (da1 > 0)
                {
                    // With da1 positive the inner edge lies toward the center at radius
                    // CornerRadius minus the grass width; when that would be zero or negative,
                    // every inner vertex of this corner goes to one point on the bisector.
                    if (GrassWidth < CornerRadius)
                    {
                        meshPoints.Add(grassShift + middle + new Vector3((CornerRadius-grassSize) * Mathf.Sin(c) ,
                            (CornerRadius - grassSize) * Mathf.Cos(c) , 0f));
                        grassUVs.Add(new Vector2(pathLength, 0f));
                    }
                    else
                    {
                        // hypothenuse/CornerRadius is 1/sin(θ/2), so this is where the two edges
                        // offset by the grass width meet.
                        meshPoints.Add(grassShift + (p - grassSize * hypothenuse / CornerRadius * n));
                        grassUVs.Add(new Vector2(pathLength, 0f));
                    }
                }
                else
                {
                    // Here the inner edge lies away from the center, at radius CornerRadius plus
                    // the grass width.
                    meshPoints.Add(grassShift + middle + new Vector3((CornerRadius + grassSize) * Mathf.Sin(c) ,
                        (CornerRadius+grassSize) * Mathf.Cos(c) , 0f));
                    grassUVs.Add(new Vector2(pathLength,0f));
                }
            }
        }
	    // The last vertex added is an inner one, so Count - 2 is the last outer vertex, which the
	    // path length continues from.
	    old = meshPoints[meshPoints.Count - 2];
        meshPoints.Add(LevelPoints[LevelPoints.Count - 1] + grassShift);
        pathLength += (meshPoints[meshPoints.Count - 1] - old).magnitude;
        grassUVs.Add(new Vector2(pathLength, 1f));

        // Turns the last segment's direction a quarter turn for the final inner vertex: for a
        // segment along +x, Atan2 gives π/2, a11 = π, and the offset is (0, -grassSize), matching
        // the start.
        var a11 = 90 * Mathf.Deg2Rad + Mathf.Atan2(
            (LevelPoints[LevelPoints.Count-1] - LevelPoints[LevelPoints.Count-2]).x,
            (LevelPoints[LevelPoints.Count-1] - LevelPoints[LevelPoints.Count-2]).y);
	    
        meshPoints.Add(LevelPoints[LevelPoints.Count - 1] + new Vector3(grassSize * Mathf.Sin(a11),
                               grassSize * Mathf.Cos(a11), 0f) + grassShift);
        grassUVs.Add(new Vector2(pathLength,0f));

        // Each outer/inner pair j, j+1 and the next pair j+2, j+3 form a quad of two triangles;
        // stopping at Count - 2 keeps j+3 in range.
        for (var j = 0; j < meshPoints.Count -2; j+=2)
        {
            // p1 p2 p3
            // p2 p4 p3
            grassTriangles.Add(j);
            grassTriangles.Add(j+2);
            grassTriangles.Add(j+1);
            grassTriangles.Add(j+1);
            grassTriangles.Add(j+2);
            grassTriangles.Add(j+3);
        }
        
        // Ground Part
        groundPoints.Add(new Vector3(LevelPoints[LevelPoints.Count - 1].x,
	        LevelPoints[LevelPoints.Count - 1].y , transform.position.z) + groundShift);
        landUVs.Add(new Vector2(LevelPoints[LevelPoints.Count - 1].x,
	        LevelPoints[LevelPoints.Count - 1].y));
	    
        // Closes the ground polygon with the last surface point and two bottom corners 5 units
        // below -Height/2.
        groundPoints.Add(new Vector3(LevelPoints[LevelPoints.Count - 1].x,
	        - Height / 2 - 5f , transform.position.z) + groundShift);
        landUVs.Add(new Vector2(LevelPoints[LevelPoints.Count - 1].x,
	        - Height / 2 - 5f));

        groundPoints.Add(new Vector3(LevelPoints[0].x,
	        - Height / 2 - 5f , transform.position.z) + groundShift);
        landUVs.Add(new Vector2(LevelPoints[0].x,
       	        - Height / 2 - 5f));
	    
        // Triangulator uses only x and y; its indices count from 0 within groundPoints.
        var landIndices =  new Triangulator(groundPoints).Triangulate();
        
        // The top edge stays at v = 1 and the inner edge moves to 1 - 1/GrassTextureScale, e.g.
        // 0.5 for a scale of 2.
        for (var index = 0; index < grassUVs.Count; index++)
            grassUVs[index] = new Vector2(grassUVs[index].x / GrassTextureScale, (grassUVs[index].y - 1f) / GrassTextureScale + 1f);
        
	    // Ground UVs are world x and y over the scale, so the ground texture tiles in world space
	    // whatever the surface shape.
	    for (var index = 0; index < landUVs.Count; index++)
		    landUVs[index] = landUVs[index] / GroundTextureScale;
	    
        // Grass and ground share one vertex and UV list, grass first, so ground indices are offset
        // by the grass vertex count.
        var landIndex = meshPoints.Count;
        meshPoints.AddRange(groundPoints);
        grassUVs.AddRange(landUVs);
        
        for (var index = 0; index < landIndices.Length; index++)
            landIndices[index] = landIndices[index] + landIndex;

        _mesh.SetVertices(meshPoints);
        _mesh.SetUVs(0, grassUVs);
        _mesh.SetIndices(grassTriangles.ToArray(), MeshTopology.Triangles, 0);
        _mesh.SetIndices(landIndices, MeshTopology.Triangles, 1);
        _mesh.RecalculateNormals();
        _mesh.RecalculateBounds();
        MeshFilter.mesh = _mesh;

        var path = new Vector2[groundPoints.Count];
        for (var index = 0; index < groundPoints.Count; index++)
            path[index] = new Vector2(groundPoints[index].x , groundPoints[index].y);
        // Only x and y reach the collider, so collisions follow the rounded surface without the
        // grass offset.
        GetComponent<PolygonCollider2D>().SetPath(0, path);
    }

    /// <summary>
    /// GroundPartsSize times GroundPartsScale is the grid spacing for decoration candidates.
    /// </summary>
    public float GroundPartsSize = 10f;
    public float GroundPartsVerticalOffset = 1.5f;
    public float GroundPartsVerticalBottomOffset = 1.5f;
    [Range(1f, 100f)]
    public float GroundPartsPercent = 60f;
    [Range(0f, 1f)]
    public float GroundPartsGridOffset = 0.25f;

    /// <summary>
    /// Lays a jittered grid of candidates from -Height/2 up to the surface in each column, grows
    /// the container's child pool to cover them and activates a GroundPartsPercent share. Needs
    /// _groundPartsContainer and LevelPoints, both set earlier in GenerateLevel.
    /// </summary>
    private void CreateGroundObjects()
    {
        _ground_possible_locations = new List<Vector3>();
        
        // find all possible locations for a ground..
        var step_size = GroundPartsSize * GroundPartsScale;
        // Example: Width 40, size 10, scale 0.5 → step 5 and round(45 / 5) = 9 columns at x = -20,
        // -15 … 20.
        var steps = Mathf.RoundToInt((Width + step_size) / step_size);

        for (var i = 0; i < steps; i++)
        {
            // Depth is surface height above -Height/2; where GetPointOnLevel finds no segment, the
            // probe's y of 100 comes back and the column is 100 + Height/2 tall.
            var depth = GetPointOnLevel(new Vector3(i * step_size - Width / 2, 100f, 0f)).y
                + Height / 2;

            // Example: depth 12 with step 5 rounds to 2 rows; each spot is jittered by up to
            // GroundPartsGridOffset of a step.
            var depth_steps = Mathf.RoundToInt(depth / step_size);
            for (var j = 0; j < depth_steps; j++)
            {
                _ground_possible_locations.Add(
                    new Vector3(i * step_size - Width / 2, j * step_size - Height / 2) + UnityEngine.Random.insideUnitSphere * step_size * GroundPartsGridOffset);
            }
        }

        // This method only adds children, so the pool keeps its largest size and GenerateLevel's
        // deactivation hides leftovers.
        if (_groundPartsContainer.transform.childCount < _ground_possible_locations.Count)
        {
            var diff = _ground_possible_locations.Count -
                       _groundPartsContainer.transform.childCount;
            
            for (var i = 0; i <= diff; i++)
            {
                var ground = new GameObject("GroundPart");
                ground.transform.SetParent(_groundPartsContainer.transform);
                ground.AddComponent<SpriteRenderer>();
                ground.SetActive(false);
            }
        }
        
        _ground_possible_locations.Shuffle();

        // Example: 30 candidates at 60% → 18 parts, taken from the start of the list in the order
        // Shuffle leaves it and placed at the container's z.
        var loopStop = Mathf.FloorToInt(_ground_possible_locations.Count * GroundPartsPercent /100f);
        for (var i = 0; i < loopStop; i++)
        {
            var go = _groundPartsContainer.transform.GetChild(i).gameObject;
            
            go.SetActive(true);
            // GroundParts must not be empty.
            go.GetComponent<SpriteRenderer>().sprite = GroundParts[UnityEngine.Random.Range(0, GroundParts.Length)];
            go.transform.localScale = new Vector3(GroundPartsScale, GroundPartsScale, GroundPartsScale);
            go.transform.position =
                new Vector3(_ground_possible_locations[i].x, _ground_possible_locations[i].y, _groundPartsContainer.transform.position.z);
        }
    }

    /// <summary>
    /// Puts two targets symmetric about x = 0 at a random separation, then moves each onto the
    /// spawn segment whose nearer end is closest in x. Needs at least one AllowedSpawnPlace entry.
    /// </summary>
    private void PositionPlayers()
    {
        PlayersPositions = new List<Vector3>();
        
        var distance = UnityEngine.Random.Range(PlayersDistance.x, PlayersDistance.y);
        
        PlayersPositions.Add(new Vector3(-distance/2, 0f, 0f));
        PlayersPositions.Add(new Vector3(distance/2, 0f, 0f));

        for(var i = 0; i < PlayersPositions.Count; i++)
        {
            var spawnPosition = PlayersPositions[i];
            var nearestSpawn = AllowedSpawnPlace[0];
            foreach (var place in AllowedSpawnPlace)
            {
                var placeDistance = Mathf.Min(Mathf.Abs(place.Start.x - spawnPosition.x), Mathf.Abs(place.End.x - spawnPosition.x));
                var nearestDistance = Mathf.Min(Mathf.Abs(nearestSpawn.Start.x - spawnPosition.x), Mathf.Abs(nearestSpawn.End.x - spawnPosition.x));
                
                // Strict comparison keeps the earlier segment on a tie.
                if (placeDistance < nearestDistance)
                    nearestSpawn = place;
            }

            // A target strictly between the ends keeps its x; otherwise it snaps to the nearer
            // end. Example: segment x 2 to 8 at y -3, target x 10 → (8, -3).
            if (spawnPosition.x > nearestSpawn.Start.x && spawnPosition.x < nearestSpawn.End.x)
            {
                PlayersPositions[i] = new Vector3(spawnPosition.x, nearestSpawn.Start.y);
            }
            else
            {
                var xToSpawn = Mathf.Abs(spawnPosition.x-nearestSpawn.Start.x) < Mathf.Abs(spawnPosition.x-nearestSpawn.End.x) ? nearestSpawn.Start.x : nearestSpawn.End.x;
                PlayersPositions[i] = new Vector3(xToSpawn, nearestSpawn.Start.y);
            }
        }
    }
    
    /// <summary>
    /// Also runs from the component's context menu, where isTutorial keeps its default of false.
    /// </summary>
    [ContextMenu("Generate Level")]
    public void GenerateLevel(bool isTutorial = false)
    {
                
        // The leading slash limits the lookup to root objects; a new container sits at z -20.
        if (GameObject.Find("/GroundsContainer") != null)
            _groundPartsContainer = GameObject.Find("/GroundsContainer").gameObject;
        else
        {
            _groundPartsContainer = new GameObject("GroundsContainer");
            _groundPartsContainer.transform.position = new Vector3(0f, 0f, -20f);
        }

        // Hides every pooled decoration from the previous run; CreateGroundObjects reactivates
        // only those it places.
        foreach (Transform child in _groundPartsContainer.transform)
            child.gameObject.SetActive(false);

        LevelRect = new Rect(transform.position.x - Width / 2, transform.position.y - Height / 2,
            Width, Height + AdditionalHeight);

        CameraRect = new Rect(transform.position.x - Width / 2, transform.position.y - Height / 2,
            Width, Height);
        
        // CreateMesh assigns through MeshFilter, so one is added if missing.
        MeshFilter = GetComponent<MeshFilter>();

        if (MeshFilter == null)
        {
            MeshFilter = gameObject.AddComponent<MeshFilter>();
        }
        
        if (isTutorial)
        {
            LevelPoints = GenerateTutorialLevel(MinPlatformHeight);
        }
        else
        {
            LevelPoints = GenerateSimpleLevel(RandomSeed, CornerRadius, MinPlatformHeight,
                PlatformHeight, PlatformWidth, SlopeAngle);
        }

        CreateMesh();
        CreateGroundObjects();
        PositionPlayers();
    }

    private void OnValidate()
    {
    }

    private void Update()
    {
    }
}

/// <summary>
/// Stretch where a player may stand: Start and End share the platform's y, and PositionPlayers
/// compares only their x.
/// </summary>
public struct SpawnPlace
{
    public Vector3 Start;
    public Vector3 End;
}

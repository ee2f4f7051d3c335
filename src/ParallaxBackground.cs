using UnityEngine;

[ExecuteInEditMode]
public class ParallaxBackground : MonoBehaviour
{
    private Camera _camera;
    
    [Range(0f, 1f)] 
    public float ParallaxX;
    [Range(0f, 1f)] 
    public float ParallaxY;
    [Range(-5f, 5f)]
    public float ZPosition;
    
    private Vector3 _originalPos;
    
    private Vector3 _originalCameraPos;
    
    void Start()
    {
        _camera = Camera.main;
        _originalCameraPos = Vector3.zero;
        _originalPos = transform.position;
    }

    //LateUpdate is called after all other calculations are finished
    private void LateUpdate()
    {
            //amount is a Vector3 holding the amount of positional change from the camera compared to its default position
            var amount = _originalCameraPos - _camera.transform.position;

            // Moves with the camera by the parallax factor: 0 stays fixed in the world, 1 follows
            // the camera.
            transform.position = _originalPos -
                                 new Vector3(ParallaxX * amount.x, ParallaxY * amount.y);
            // Z is overwritten every frame with ZPosition, so edits to z in the scene do not
            // stick.
            transform.position = new Vector3(transform.position.x, transform.position.y, ZPosition);
    }
}

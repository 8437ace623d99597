using UnityEngine;
using Sirenix.OdinInspector;




/// <summary>
/// Hadnler for managng 3D user scaling and rotating. Allows scaling(enableScale) and rotating(enableRotate). 3 modes: tridimensionalXY, tridimensionalXZ, tridimensional2DPlane. 
/// You need to set one Quad (plane) object where to drag on the 'QuadToSetDragPlane' attribute if you set tridimensional2DPlane mode.
/// </summary>
public class User3dHandler : MonoBehaviour
{
    //- - - - - - DRAG PROPERTIES - - - - -

    //enable or not dragging
    public bool enableDrag = true;

    //coordenates of the first point of the screen we select
    private Vector3 dist;

    //diference between the coordenates of the object and the first point we select
    private float posX;
    private float posY;
    private float posZ;

    //sensibility for the dragging in Z axis
    [Range(0, 100)]
    public float ZAxisSensibility = 20;


    //  -  - - - -  DRAG MODE  -  -  -


    //select the drag mode
    public enum Modes
    {
        tridimensionalXY = 1,
        tridimensionalXZ = 2,
        tridimensional2DPlane = 3,
    }

    public Modes mode;




    //- - - - - SCALE ZOOM PROPERTIES - - - - - 


    //minimum scale
    public float minimumScale = 0.5f;

    [ShowIf("PlaneCheck")]
    [ValidateInput("PlaneSet", "tridimensional2DPlane option: You need to set one Quad object to create one invisible plan where to drag", InfoMessageType.Error)]
    public GameObject QuadToSetDragPlane;



    //sensibility for scaling made with gesture
    public float Sensibility = 100;


    //- - - - - ROTATION PROPERTIES - - - - - 

    //Enabling/Disabling independent rotation
    public bool enableRotate;
    public bool enableScale;

    //properties for rotate
    private float actualRotation;
    private Vector2 startVector;
    private float rotGestureWidth;
    private float rotAngleMinimum;
    private bool rotating;


    //sound to playinitial animation
    private AudioSource audio1;

    //sounds to play for different collisions
    private AudioSource audio2; //sound when conected with a magnet
    private AudioSource audio3; //sound when collision detected, not close to a magnet


    //plane to drag the model for tridimensional2DPlane mode
    private Plane plano;

    private bool PlaneCheck()
    {
        if (mode == Modes.tridimensional2DPlane)
        {
            return true;
        }
        else
        {
            return false;
        }
        
    }

    private bool PlaneSet (GameObject gameObject)
    {
        if(gameObject == null)
        {
            return false; //show error
        }
        return true; //everything is fine!
    }

    private Vector3[] vertices;

    //- - - - - - - - - - - - Update functions - - - - - - - - - - - - - - - 

    void Start()
    {
        if (mode == Modes.tridimensional2DPlane){
            //First we hide the quad and obtain a list of vertices of the quad
            QuadToSetDragPlane.SetActive(false);
            // mesh returns an instance copy, so turning its vertices into world points does not
            // change the quad's shared mesh. The quad must have at least three vertices.
            vertices = QuadToSetDragPlane.GetComponent<MeshFilter>().mesh.vertices;

            //we get the first 3 vertices of the vertixes array and we transform into world coordenates
            for (int i = 0; i < 3; i++)
            {
                vertices[i] = QuadToSetDragPlane.transform.TransformPoint(vertices[i]);
            }

            //we set the plane where to drag in bidimencional
            plano = new Plane(vertices[0], vertices[1], vertices[2]);
        }
    
    }



    void Update()
    {

        //BIDIMENSIONAL DRAG ON A PLANE DEFINED BY THREE VERTEXES FROM A QUAD OPBJECT
        if (Input.GetMouseButton(0) && mode == Modes.tridimensional2DPlane)
        {
            //we throw a ray from the actual mouse position
            Ray ray2 = Camera.main.ScreenPointToRay(Input.mousePosition); 

            RaycastHit hit;
            Physics.Raycast(ray2, out hit);

            if(hit.collider == null)
            {
                return;
            }

            //if the impact happens on this object
            if (hit.transform == transform)
            {
                //Check if the Ray impact the described plane
                float distance; //distance beteween the camera and the impact point

                //check if the Ray impact the object and get the distance ray-collision
                if (plano.Raycast(ray2, out distance)) 
                {
                    //get the World position where Raycast has impacted
                    Vector3 targetPoint = ray2.GetPoint(distance); 

                    //set the position of the transform as the impact point
                    transform.position = targetPoint; 
                }
            }
        }
        

        //DRAG, SCALE AND ROTATE ON A TOUCH
        if (Input.touchCount == 2)
        { //for scaling and rotation
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            //SCALE
            if (enableScale)
            {
                // Find the position in the previous frame of each touch.
                Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                // Find the magnitude of the vector (the distance) between the touches in each frame.
                float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

                // Find the difference in the distances between each frame.
                float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
                // After the sign flip, spreading the fingers gives a positive value, which grows
                // the object. Dividing by Sensibility means 100 px of spread adds 1 to each scale
                // axis.
                deltaMagnitudeDiff *= -1;

                deltaMagnitudeDiff /= Sensibility;

                float localScale = transform.localScale.x;

                //only perform scale action if the scale does not get below the minimumScale property, because this goes to 0 scale and get stuck
                if (localScale < minimumScale && deltaMagnitudeDiff< 0)
                {
                    //do nothing if our scale is lower our being decreased
                }
                else
                {
                    transform.localScale += new Vector3(deltaMagnitudeDiff, deltaMagnitudeDiff, deltaMagnitudeDiff); //local Scale
                }
            }


            //ROTATE
            if (enableRotate)
            {
                if (!rotating)
                {
                    startVector = touchOne.position - touchZero.position;

                    //Check how long the touches have been apart
                    rotating = startVector.sqrMagnitude > rotGestureWidth * rotGestureWidth;
                }

                else
                {
                    Vector2 currentVector = touchOne.position - touchZero.position;

                    //get angle
                    float angle = Vector2.Angle(startVector, currentVector);

                    //select clockWise or counter clockwise angle
                    if (Vector3.Cross(startVector, currentVector).z > 0)
                    {
                        angle = -angle;
                    }

                    Vector3 rot = transform.rotation.eulerAngles;
                    // The gesture angle is added to the yaw saved when the fingers lifted, so each
                    // new gesture continues from the last resting rotation.
                    rot.y = angle + actualRotation; //para que se quede ahi cuando la suelte

                    transform.rotation = Quaternion.Euler(rot);
                }
            }
        }
        else{
            Vector3 rot = transform.rotation.eulerAngles;
            // With fewer or more than two touches, the current yaw is saved as the base for the
            // next gesture.
            actualRotation = rot.y; //para que se quede en la posición actual cuando la suelte
            rotating = false;
        }


    }

    /// <summary>
    /// If user clicks the model, get all the coodenates of the puntal where has pressed and the position of the model
    /// </summary>
    private void OnMouseDown()
    {
        //get the position of the model
        dist = Camera.main.WorldToScreenPoint(transform.position); 

        //2D
        if (mode == Modes.tridimensionalXY)
        {
            posX = Input.mousePosition.x - dist.x;
            posY = Input.mousePosition.y - dist.y;
        }
        //3D
        else
        {
            //difference between coodenates of the point clicked with respect to the position of the model
            posX = Input.mousePosition.x - dist.x; 
            // In XZ mode the screen Y divided by ZAxisSensibility drives the depth.
            posZ = Input.mousePosition.y / ZAxisSensibility - dist.z; //put the third axis based in the y- coordenate of the touch
        }
    }

    /// <summary>
    /// Moves the model while the user drags it
    /// </summary>
    private void OnMouseDrag()
    {

        //the plane mode is handled in Update
        if(mode == Modes.tridimensional2DPlane)
        {
            return;
        }


        Vector3 newPos;
        //if is tridimensional but in the XY plane
        if (mode == Modes.tridimensionalXY)
        {
            // dist.z keeps the depth from when the drag started, so the object moves on a plane
            // facing the camera.
            newPos =
            new Vector3(
                Input.mousePosition.x - posX,
                Input.mousePosition.y - posY,
                dist.z);
        }
        //if is tridimensional in the XZ plane
        else
        {
            float depth = Input.mousePosition.y / ZAxisSensibility - posZ;

            newPos =
                new Vector3(
                    Input.mousePosition.x - posX,
                    dist.y,
                    depth);
        }

        //get the world point from the camera coodenates and turn it in the objects position
        Vector3 currentScreenPoint = Camera.main.ScreenToWorldPoint(newPos);
        transform.position = currentScreenPoint;
        
    }
}

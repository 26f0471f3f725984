/*
 * Spawns the four piece prefabs at start. Only the last one, blue_girl, is parented to this
 * object, stored in pieces[1,1] and placed on the board.
 */
using UnityEngine;

public class ColorField : MonoBehaviour
{

    public Piece[,] pieces = new Piece[7,7];
    public GameObject red_boy;
    public GameObject red_girl;

    public GameObject blue_boy;
    public GameObject blue_girl;

    public Vector3 boardOffset = new Vector3(-4.0f, 0, -4.0f);


    // Start is called before the first frame update
    void Start()
    {
        GenerateBoard();
    }
    void GenerateBoard()
    {
        GeneratePiece(1 ,1);
    
    }

    void GeneratePiece(int x, int y)
    {
        Instantiate(red_boy);
        Instantiate(red_girl);
        Instantiate(blue_boy);
        GameObject go = Instantiate(blue_girl);

        go.transform.SetParent(transform);
        Piece p = go.GetComponent<Piece>();
        pieces[x, y] = p;
        MovePiece(p, 3, 3);
    }
    void MovePiece(Piece p,int x, int y)
    {
        // Board cell x,y maps to world x,z shifted by boardOffset, so cell 3,3 lands at (-1, 0,
        // -1).
        p.transform.position = (Vector3.right * x) + (Vector3.forward * y) + boardOffset;
    }

}

/*
 * Cuts the object's sprite at Awake into a pass-by-pass grid of child sprites, each with a
 * kinematic Rigidbody2D and a CircleCollider2D, and drops any cell whose pixels are all
 * transparent. WakeUP releases the parts to physics with optional random pushes, then returns each
 * one to a kinematic trigger after enableKinematicAfter seconds. AddForce pushes the parts again
 * and Sleep freezes them. Rebuild eases them back toward their recorded start positions every
 * frame until WakeUP or AddForce is called. parts, startPos and startRot are indexed by grid cell,
 * while rigidParts lists only the parts that were created.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Slice : MonoBehaviour
{
    public int pass;
    public int renderOrder = 1;
    public RigidbodyConstraints2D constraints;
    public bool disableRootSprite = true;
    public float enableKinematicAfter;
    public Transform rootParts;                 //Source of the all parts of the sprite

    private SpriteRenderer[] parts;             //Sprite parts (1 to n parts are generate depending on the pass)
    private SpriteRenderer spriteRenderer;
    private Sprite[] spriteParts;
    private Vector3[] startPos;                 //Holds start position of all the parts
    private Vector3[] startRot;
    private bool isRebuild;

    private List<Rigidbody2D> rigidParts = new List<Rigidbody2D>();     //Sprite rigidBodys

    /// <summary>
    /// Converts sprite bounds in world units to texture pixels in Perform. This matches the texture
    /// only if the sprite was imported at this many pixels per unit.
    /// </summary>
    public const int pixelPerUnit = 100;

    /// <summary>
    /// Update calls this without rotation, so the position keeps easing every frame, while rotation
    /// moves one step per explicit Rebuild(true) call. Cells skipped as transparent are null and
    /// are passed over.
    /// </summary>
    public void Rebuild(bool rotation = false)
    {
        print("REBUILD");
        isRebuild = true;

        for (int i = 0; i < startPos.Length; i++)
        {
            if (parts[i] == null) continue;
            // The step is Time.deltaTime * 5, so the parts approach their start but never land on
            // it exactly. isRebuild is cleared when WakeUP or AddForce hands the parts to physics.
            parts[i].transform.localPosition = Vector2.Lerp(parts[i].transform.localPosition, startPos[i], Time.deltaTime * 5);
        }

        if (rotation)
        {
            for (int i = 0; i < startPos.Length; i++)
            {
                if (parts[i] == null) continue;
                parts[i].transform.eulerAngles = Vector3.Lerp(parts[i].transform.eulerAngles, startRot[i], Time.deltaTime * 5);
            }
        }
    }

    private void Update()
    {
        if (isRebuild)
        {
            Rebuild();
        }
    }

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        Perform(pass);
    }

    /// <summary>
    /// Each part gets its own random force, with x drawn between xForceRange.x and xForceRange.y
    /// and y likewise from yForceRange. Each part also starts its own timer back to kinematic.
    /// </summary>
    public void WakeUP(Vector2 xForceRange, Vector2 yForceRange, bool withForce)
    {
        isRebuild = false;

        for (int i = 0; i < rigidParts.Count; i++)
        {
            rigidParts[i].isKinematic = false;
            rigidParts[i].constraints = constraints;
            
            if (withForce)
            {
                rigidParts[i].AddForce(new Vector2(Random.Range(xForceRange.x, xForceRange.y), Random.Range(yForceRange.x, yForceRange.y)));
            }

            StartCoroutine(DisableParts(rigidParts[i], enableKinematicAfter));
        }
    }

    private IEnumerator DisableParts(Rigidbody2D rigidbody, float after)
    {
        yield return new WaitForSeconds(after);
        rigidbody.isKinematic = true;
        // This is the CircleCollider2D added in Perform. As a trigger, the part stops colliding
        // once it is frozen.
        rigidbody.GetComponent<Collider2D>().isTrigger = true;
    }

    public void Sleep()
    {
        for (int i = 0; i < rigidParts.Count; i++)
        {
            rigidParts[i].isKinematic = true;
        }
    }

    /// <summary>
    /// Forces act only on parts that WakeUP has made dynamic and that have not yet turned kinematic
    /// again.
    /// </summary>
    public void AddForce(Vector2 xForceRange, Vector2 yForceRange)
    {
        isRebuild = false;

        for (int i = 0; i < rigidParts.Count; i++)
        {
            rigidParts[i].AddForce(new Vector2(Random.Range(xForceRange.x, xForceRange.y), Random.Range(yForceRange.x, yForceRange.y)));
        }
    }

    //Based on the pass parameter, this funcion generate (pass)^2 pieces of original Slice image and creates appropriate object with SpriteRenderer, Rigidbody2D and CircleCollider2D
    //Result is a slice of transperent image
    private void Perform(int level)
    {
        // The grid is level by level. For example, level 3 gives 9 cells, filled row by row from
        // the bottom-left.
        int count = (int)Mathf.Pow(level, 2);
        parts = new SpriteRenderer[count];
        spriteParts = new Sprite[count];

        startPos = new Vector3[count];
        startRot = new Vector3[count];

        for (int i = 0; i < count; i++)
        {
            spriteParts[i] = spriteRenderer.sprite;
        }

        int posX = 0;
        int posY = 0;

        for (int i = 0; i < count; i++)
        {
            // Example: a 3-by-1.5 unit sprite at level 3 is 300 by 150 pixels, so each cell is 100
            // by 50. Cell 4 sits at posX 1, posY 1, which gives the rect (100, 50, 100, 50).
            float width = spriteParts[i].bounds.size.x * Slice.pixelPerUnit;
            float height = spriteParts[i].bounds.size.y * Slice.pixelPerUnit;
            Texture2D tex = spriteParts[i].texture;

            if (i % level == 0 && i != 0)
            {
                posX = 0;
                posY++;
            }

            // Calculate rectangle bounds for cutting original image
            float x = 0 + width / level * posX;
            float y = 0 + height / level * posY;
            Rect rect = new Rect(x, y, width / level, height / level);
            // posX is advanced before the local position is computed, so each part is placed one
            // cell to the right. The rootParts offset below subtracts one cell width to
            // compensate.
            posX++;

            Sprite generatedSprite = Sprite.Create(tex, rect, Vector2.zero);
            generatedSprite.name = "part " + i;

            // Check if cutted image is transparent, add just only visible pieces
            Texture2D texture = TextureFromSprite(generatedSprite);
            Color[] pixels = texture.GetPixels();
            Color textureColor = new Color();

            // Color addition sums each channel, so the summed alpha stays at zero only when every
            // pixel in the cell is fully transparent.
            for (int j = 0; j < pixels.Length; j++)
            {
                textureColor += pixels[j];
            }

            // TextureFromSprite returns the source texture itself when the widths match, and that
            // texture must not be destroyed.
            if (texture != tex)
            {
                Destroy(texture);
            }

            if (System.Math.Abs(textureColor.a) < Mathf.Epsilon)
            {
                continue;
            }

            // Create SpriteRenderer, Rigidbody2D and CircleCollider2D components for appropriate GameObject
            GameObject go = new GameObject("part" + i);
            parts[i] = go.AddComponent<SpriteRenderer>();
            parts[i].sprite = generatedSprite;
            parts[i].sortingOrder = renderOrder;

            Rigidbody2D rigidPart = go.AddComponent<Rigidbody2D>();
            rigidPart.isKinematic = true;
            rigidParts.Add(rigidPart);

            CircleCollider2D circleCollider = go.AddComponent<CircleCollider2D>();

            // Example: a 3-unit-wide sprite at level 3 gets a collider radius of 3 / 4 / 3 = 0.25.
            float radius = spriteParts[i].bounds.size.x / 4;
            circleCollider.radius = radius / level;
            
            go.transform.parent = rootParts;
            go.transform.localPosition = new Vector3(spriteParts[i].bounds.size.x / level * posX, spriteParts[i].bounds.size.y / level * posY, go.transform.position.z);
            go.transform.localScale *= gameObject.transform.localScale.x;

            startPos[i] = go.transform.localPosition;
            startRot[i] = go.transform.eulerAngles;
        }

        // Either the whole sprite is hidden and the parts are shown, or the parts root is hidden
        // and the sprite stays visible.
        if (disableRootSprite)
        {
            spriteRenderer.enabled = false; // Disable root sprite renderer
        }
        else
        {
            rootParts.gameObject.SetActive(false);
        }

        // Trace for part 0 with width w: its local x is w/level, and the root sits at -(w/2 +
        // w/level), so with a zero pivot its left edge lands at -w/2. The y offset of -h/2
        // likewise puts the bottom row at the sprite's bottom edge.
        rootParts.localPosition = new Vector3(-(spriteParts[0].bounds.size.x / 2 + spriteParts[0].bounds.size.x / level), -(spriteParts[0].bounds.size.y / 2), transform.position.z);
    }
    
    /// <summary>
    /// Copies the sprite's pixel rectangle into a new texture when its width differs from the
    /// source texture, and otherwise returns the source. GetPixels needs a readable texture.
    /// </summary>
    private Texture2D TextureFromSprite(Sprite sprite)
    {
        if (System.Math.Abs(sprite.rect.width - sprite.texture.width) > Mathf.Epsilon)
        {
            Texture2D area = new Texture2D(Mathf.FloorToInt(sprite.rect.width), Mathf.FloorToInt(sprite.rect.height));
            Color[] pixels = sprite.texture.GetPixels(Mathf.FloorToInt(sprite.rect.x), Mathf.FloorToInt(sprite.rect.y), Mathf.FloorToInt(sprite.rect.width), Mathf.FloorToInt(sprite.rect.height));
            area.SetPixels(pixels);
            area.Apply();
            return area;
        }
        else return sprite.texture;
    }
}

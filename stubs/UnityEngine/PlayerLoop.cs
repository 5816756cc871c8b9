// A stand-in for the Unity engine, not the engine: its player loop. The host (the start) sets the contacts and the
// mouse, and each call of RunFrame runs one frame over the active objects, in the engine's order.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private class Contact
        {
            public GameObject a, b;
            public bool begun, ended;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Contact> contacts = new List<Contact>();

        // Empties the scene and puts the engine's state back as at launch.
        public static void NewScene()
        {
            objects.Clear();
            contacts.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            Debug.ClearDeveloperConsole();
        }

        public static void Touch(GameObject a, GameObject b) => contacts.Add(new Contact { a = a, b = b });

        public static void Part(GameObject a, GameObject b)
        {
            foreach (Contact c in contacts)
                if ((c.a == a && c.b == b) || (c.a == b && c.b == a)) c.ended = true;
        }

        public static void RunFrame(float seconds, GameObject mouseOver = null, bool click = false, bool drag = false)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (GameObject o in objects.ToArray())
                foreach (Component c in o.components.ToArray())
                    if (c is MonoBehaviour m && !m.started && o.activeInHierarchy)
                    {
                        m.started = true;
                        GameObject.Call(m, "Start", null);
                    }

            foreach (Contact c in contacts.ToArray())
            {
                bool bothActive = c.a.activeInHierarchy && c.b.activeInHierarchy;
                string message = c.ended ? "OnTriggerExit" : c.begun ? "OnTriggerStay" : "OnTriggerEnter";
                if (c.ended) contacts.Remove(c);
                if (c.ended ? !c.begun : !bothActive) continue;
                c.begun = true;
                c.a.Send(message, c.b.GetComponent<Collider>(), true);
                c.b.Send(message, c.a.GetComponent<Collider>(), true);
            }

            if (mouseOver != null)
            {
                Input.buttonDown = click;
                mouseOver.Send("OnMouseOver", null, true);
                if (drag) mouseOver.Send("OnMouseDrag", null, true);
                Input.buttonDown = false;
            }

            foreach (GameObject o in objects.ToArray())
                foreach (Component c in o.components.ToArray())
                    if (c is MonoBehaviour m && m.started && o.activeInHierarchy) GameObject.Call(m, "Update", null);

            foreach (GameObject o in objects)
            {
                Rigidbody body = o.GetComponent<Rigidbody>();
                // Bodies move after the Update calls, by velocity times deltaTime with no gravity,
                // while Unity steps physics on its fixed timestep before Update and applies
                // gravity by default.
                if (body != null && o.activeInHierarchy) o.transform.position = o.transform.position + body.velocity * Time.deltaTime;
            }
        }
    }
}

/*
 * Runs two endless timed loops for the property market: one clears every entry of
 * Simulation._owned5 every 180 seconds, the other periodically picks a random property type and
 * port and works out which captain already holds it there. It then hands a property to a random
 * captain at a nearby port below reputation 10 through getRandomPort, shifts all skipper
 * reputations and shows a property alert. The fields written by each check are what
 * showPropertyOnSale later passes to the bid screen, so it always shows the latest pick.
 * Property_Check_Test performs one such check at once, with printed traces.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Properties : MonoBehaviour
{
    public int[] propertiesTypes;
    public float periodicalTime = 60.0f;
    private int propertyId;
    private int captainId;
    private int portId;
    private Texture2D propertypic;
    private int propertyFile;

    public void Start()
    {
        // Both loops are started by name with their wait in seconds; at the default 60 the
        // property loop ticks once a minute.
        StartCoroutine("Property_Check",periodicalTime);
        StartCoroutine("Selling_Check",180f);
    }

    public void OnDisable()
    {
        // Stops both loops; Start runs only once per component, so re-enabling does not restart
        // them.
        StopAllCoroutines();
    }

    public IEnumerator Selling_Check(float waitTime)
    {
        for(;;)
        {
            yield return new WaitForSeconds(waitTime);
            // Entries are set to 0 rather than removed, so the list keeps its length.
            for(int i=0;i<Simulation._owned5.Count;i++) Simulation._owned5[i] = 0;
        }
    }

    public IEnumerator Property_Check(float waitTime)
    {
        // Counts ticks since the last attempt; an attempt needs more than four, so at 60 s the
        // first comes on the fifth tick (300 s). A tick skipped by notAllow or pause leaves count
        // above 4, so the next tick tries again.
        int count = 0;
        while(true)
        {
            yield return new WaitForSeconds(waitTime);
            count += 1;
            if(count>4)
            {
                if(Simulation.Functions_inst.notAllow()) {continue;}
                if(Pause._IsGamePaused) {continue;}

                // propertyFile is first a 0-based index into propertiesTypes, then raised by one
                // to name the picture; index 2 gives propertyId propertiesTypes[2] and loads
                // "properties/3".
                propertyFile = Random.Range(0,propertiesTypes.Length);
                propertyId = propertiesTypes[propertyFile];
                propertyFile+=1;
                propertypic = Resources.Load("properties/"+propertyFile) as Texture2D;

                // Integer Random.Range excludes the maximum, so the port is 0 to _totalPorts-1.
                portId = Random.Range(0,Simulation._totalPorts);
            
                // Entries are (port, captain, property); -1 stays when no entry matches, and the
                // first match wins.
                captainId = -1;
                for(int i=0;i<Simulation._portsCaptainsProperties.Count;i++)
                {
                    if(Simulation._portsCaptainsProperties[i].x==portId)
                    {
                        if(Simulation._portsCaptainsProperties[i].z==propertyId)
                        {
                            captainId = (int)Simulation._portsCaptainsProperties[i].y;
                            break;
                        }
                    }
                }
            
                // Waits one frame between the lookup and the grant.
                yield return null;

                // Runs whether or not a holder was found, and grants at a port after portId, not
                // at portId itself.
                getRandomPort(portId,propertyId);

                Simulation.Functions_inst.allSkippersReputation(-2,4);
                if(captainId==-1)
                {
                    // With no holder and the port at reputation exactly 10 the alert is skipped;
                    // every path that gets past the gates still resets count.
                    if(Simulation._portsReputation[portId]==10) {count = 0;}
                    else
                    {
                        var thisMessage = Simulation._properties[propertyId] + StartGame.str_PropertyAlert;
                        Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate_Property(thisMessage));
                        count = 0;
                    }
                }
                else 
                {
                    var thisMessage = Simulation._properties[propertyId] + StartGame.str_PropertyAlert;
                    Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate_Property(thisMessage));
                    count = 0; 
                }
            }
        }
    }

    /// <summary>
    /// Uses the values left by the last check; before any check they are still their defaults.
    /// </summary>
    public void showPropertyOnSale()
    {
        Simulation.KeyPress_inst.hideMenu();
        Simulation.BIDProperty_inst.gameObject.active = true;
        Simulation.BIDProperty_inst.showInfo(propertyId, propertypic, propertyFile, captainId, portId);
    }

    public void getRandomPort(int portId, int propertyId)
    {
        // Integer range, so the captain is 0 to 8.
        var captainID = Random.Range(0,9);

        // Starts from the next port and wraps; with 5 ports, port 4 is followed by port 0.
        int tempPort = portId+1;
        if(tempPort==Simulation._totalPorts) {tempPort=0;}

        // If every port has reputation 10 or more, no captain gets the property.
        int tries = 0;
        while(true)
        {
            if(Simulation._portsReputation[tempPort]<10) {break;}
            tempPort ++;
            if(tempPort==Simulation._totalPorts) {tempPort = 0;}
            if(++tries==Simulation._totalPorts) {return;}
        }

        // Nothing is granted if this exact port, captain and property entry already exists.
        bool hasSame = false;
        for(int i=0;i<Simulation._portsCaptainsProperties.Count;i++)
        {
            if(Simulation._portsCaptainsProperties[i].x==tempPort)
            {
                if(Simulation._portsCaptainsProperties[i].y==captainID)
                {
                    if(Simulation._portsCaptainsProperties[i].z==propertyId)
                    {
                        hasSame = true;
                        break;
                    } 
                }
            }
        }

        if(!hasSame)
        {
            // Each grant adds 1 to the port's reputation, which counts toward the limit of 10
            // checked above.
            Simulation._portsReputation[tempPort] += 1;
            Simulation._captainsProps[captainID] = Simulation._captainsProps[captainID]+1;
            Simulation._portsCaptainsProperties.Add(new Vector3(tempPort,captainID, propertyId));
            // The random change passed on is an integer from -2 to 6.
            Simulation._captainsRep[captainID] = Simulation.Functions_inst.skipperReputation(
                captainID, Simulation._captainsRep[captainID], Random.Range(-2,7)
            );
            
            Debug.Log("@@ XTRA-ADD. Skipper " +
                captainID +
                " properties:" +
                (Simulation._captainsProps[captainID])+
                " port:" +
                tempPort +
                "  (" +
                (Simulation._portsReputation[tempPort])+
                ")"
            );
        }
    }

    /// <summary>
    /// Repeats one attempt of Property_Check without the tick count, pause or notAllow gates, and
    /// ends without an alert when no holder exists and the port reputation is 10.
    /// </summary>
    public IEnumerator Property_Check_Test()
    {
        propertyFile = Random.Range(0,propertiesTypes.Length);
        propertyId = propertiesTypes[propertyFile];
        propertyFile+=1;
        propertypic = Resources.Load("properties/"+propertyFile) as Texture2D;

        portId = Random.Range(0,Simulation._totalPorts);
            
        captainId = -1;
        for(int i=0;i<Simulation._portsCaptainsProperties.Count;i++)
        {
            if(Simulation._portsCaptainsProperties[i].x==portId)
            {
                if(Simulation._portsCaptainsProperties[i].z==propertyId)
                {
                    captainId = (int)Simulation._portsCaptainsProperties[i].y;
                    print("Port: "+portId+" (rep:"+Simulation._portsReputation[portId]+")  captainId: "+captainId+"  propId: "+propertyId+" -- all props: "+ Simulation._portsCaptainsProperties.Count);
                    break;
                }
            }
        }
        yield return null;

        getRandomPort(portId,propertyId);

        Simulation.Functions_inst.allSkippersReputation(-2,4);

        if(captainId==-1) 
        {
            print("Port: "+portId+" (rep:"+Simulation._portsReputation[portId]+")  captainId: NONE  propId: "+propertyId+"-- all props:"+ Simulation._portsCaptainsProperties.Count);
            if(Simulation._portsReputation[portId]==10)
            {
                print(portId+" is 10!!");
                yield break;
            }
        }
        var thisMessage = Simulation._properties[propertyId] + StartGame.str_PropertyAlert;
        Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate_Property(thisMessage));
    }

    public void Main(){}
}

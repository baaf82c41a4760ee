using UnityEngine;
using UnityEngine.AI;

public class Path_controller_script : MonoBehaviour
{

public Vector3[] Path_points;
int counter;


    // Each time the NavMeshAgent reaches its point, drives it to the next, going round.
    void Update()
    {
     if(GetComponent<NavMeshAgent>().remainingDistance<0.5f)
     {
      GetComponent<NavMeshAgent>().SetDestination(Path_points[counter]);
      counter=(counter+1)%Path_points.Length;
     }
    }
}

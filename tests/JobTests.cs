using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/jobs.md, through the example's level scene and the player loop.
public class JobTests {
	Car car;

	public JobTests() {
		Level.Lift();
		Level.Build();
		Level.Run(1);
		car = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
	}

	[Fact]
	public void Drive() {
		Level.Touch("Gas Pad");
		Level.Run(2);
		foreach (WheelCollider wheel in new[] { car.frontRight, car.frontLeft, car.backRight, car.backLeft }) {
			Assert.Equal(car.maxTorque * Level.Step, wheel.motorTorque);
			Assert.Equal(0, wheel.brakeTorque);
		}
	}
}

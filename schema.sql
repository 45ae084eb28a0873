create table patient (
    pid varchar(20),
    hid int
);

create table investigation (
    blood varchar(500),
    ultrasonography varchar(500),
    endoscopy varchar(500),
    urine varchar(500),
    stool varchar(500),
    x_ray varchar(500),
    other_lab_test varchar(500),
    others varchar(500),
    pid varchar(20),
    hid int,
    user_id varchar(50)
);
